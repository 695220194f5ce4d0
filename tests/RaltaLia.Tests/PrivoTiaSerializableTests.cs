/*
 * Checks that two DigitalOutputModuleSerializable values differing only in Output24 compare
 * unequal through Equals.
 */
using RaltaLia.GarmeTec.PrivoTia;
using Xunit;

namespace RaltaLia.Tests
{
    public class PrivoTiaSerializableTests
    {
        [Fact]
        public void DigitalOutputSettingsDifferingInOutput24AreNotEqual()
        {
            var changed = new DigitalOutputModuleSerializable { Output24 = 1 };
            Assert.False(new DigitalOutputModuleSerializable().Equals(changed));
        }
    }
}
