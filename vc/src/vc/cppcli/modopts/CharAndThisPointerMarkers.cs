/*
 * Three empty classes that declare no members, fields or behavior.
 */
namespace vc.cppcli.modopts {
    internal class IsChar16_t {
    }
    internal class IsChar32_t {
    }
    internal class ThisPointer {
    }
}
