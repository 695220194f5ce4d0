using System;
using System.Reflection;
using System.Windows.Forms;
using MccDaq;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments.DigitalOutputModule;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The Digital Output opened as the host does: form, app and proxy, the saved state handed
	/// through the proxy once the instrument is loaded; the board is the MccDaq stand-in's.
	/// </summary>
	[Collection("DIO24 board")]
	public class DigitalOutputTests
	{
		static DigitalOutputModuleForm Open(DigitalOutputModuleSerializable saved)
		{
			DigitalOutputModuleForm form = new DigitalOutputModuleForm(IntPtr.Zero);
			DigitalOutputModule app = new DigitalOutputModule(form, 0);
			DigitalOutputModuleFormProxy proxy = new DigitalOutputModuleFormProxy(form);
			// The saved state is handed over only once the instrument has loaded; a null state
			// hands nothing over.
			app.Loaded += delegate
			{
				if (saved != null)
					proxy.SetSettings(saved, "3.19");
			};
			form.Show();
			// Lets the form's queued messages run after Show, before the test touches it.
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// The 24 lines as the board holds them, line 1 in bit 0.
		/// </summary>
		static int Lines()
		{
			int lines = 0, shift = 0;
			foreach (DigitalPortType port in new[] { DigitalPortType.FirstPortA, DigitalPortType.FirstPortB, DigitalPortType.FirstPortCL, DigitalPortType.FirstPortCH })
			{
				short value;
				new MccBoard(0).DIn(port, out value);
				lines |= value << shift;
				shift += port == DigitalPortType.FirstPortA || port == DigitalPortType.FirstPortB ? 8 : 4;
			}
			return lines;
		}

		static void Click(CheckBox box)
		{
			// OnClick is protected, so it is invoked by reflection; on a CheckBox it toggles
			// Checked as a user's click would.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void ClickingBox9SetsLine9AndClickingAgainClearsIt()
		{
			DigitalOutputModuleForm form = Open(null);
			try
			{
				Click(form.DigitalOutputGraphicPanel.ButtonOutput9);
				Assert.Equal(1 << 8, Lines());
				Click(form.DigitalOutputGraphicPanel.ButtonOutput9);
				Assert.Equal(0, Lines());
			}
			finally
			{
				form.Close();
			}
		}

		[Fact]
		public void Box9FollowsOutput9SetFromTheSettings()
		{
			DigitalOutputModuleForm form = Open(null);
			try
			{
				form.SettingsDigitalOutputModule["Output9"].Value = BraviBexDigitalOutputModule.OnOffEnum.On;
				Assert.True(form.DigitalOutputGraphicPanel.ButtonOutput9.Checked);
			}
			finally
			{
				form.Close();
			}
		}

		[Fact]
		public void RestoredStateSetsItsLines()
		{
			DigitalOutputModuleForm form = Open(null);
			form.SettingsDigitalOutputModule["Output1"].Value = BraviBexDigitalOutputModule.OnOffEnum.On;
			form.SettingsDigitalOutputModule["Output24"].Value = BraviBexDigitalOutputModule.OnOffEnum.On;
			DigitalOutputModuleSerializable saved = null;
			// GetSettings fills saved from the current settings, and the reopened form gets them
			// through the proxy on load.
			form.GetSettings(ref saved);
			form.Close();

			form = Open(saved);
			try
			{
				// Outputs 1 and 24 map to bits 0 and 23, so 1 + 8388608 = 8388609.
				Assert.Equal(1 | 1 << 23, Lines());
			}
			finally
			{
				form.Close();
			}
		}

		[Fact]
		public void WithNoBoardOutput9ChangesInTheSettingsOnly()
		{
			new MccDaq_DIO24.DIO24().initialiseMccDaq();
			// With Plugged false, board 0 is absent while Output9 changes; it is set back before
			// Lines reads, so the 0 there shows that no write was made.
			MccBoard.Plugged = false;
			DigitalOutputModuleForm form = null;
			try
			{
				form = Open(null);
				form.SettingsDigitalOutputModule["Output9"].Value = BraviBexDigitalOutputModule.OnOffEnum.On;
				MccBoard.Plugged = true;
				Assert.Equal(BraviBexDigitalOutputModule.OnOffEnum.On, form.SettingsDigitalOutputModule["Output9"].Value);
				Assert.Equal(0, Lines());
			}
			finally
			{
				// Plugged is restored here as well, so the other tests in the collection find the
				// board plugged even when an assertion fails.
				MccBoard.Plugged = true;
				if (form != null)
					form.Close();
			}
		}
	}
}
