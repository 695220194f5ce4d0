using System;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Instruments.LVGraph;
using RaltaLia.Instruments.VelleNo;
using RaltaLia.Windows.GuiComponents;
using Xunit;

namespace RaltaLia.Tests
{
	public class ModularStartTests
	{
		private class Modular : LVModularApp
		{
			public Modular(params Type[] modules)
			{
				foreach (Type type in modules)
					mModules.Add(LVModule.GetModuleInfo(type));
			}
		}

		[Fact]
		public void ChosenModuleIsCreatedWithItsForm()
		{
			Modular app = new Modular(typeof(VelleNoEmsModule), typeof(LVGraphModule));
			// In the selector: the second module, stand-alone, OK.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				LVFunctSelector selector = Application.OpenForms.OfType<LVFunctSelector>().FirstOrDefault(f => f.Visible);
				if (selector == null)
					return;
				timer.Stop();
				ListView list = selector.Controls.OfType<ListView>().Single();
				list.SelectedItems.Clear();
				list.Items[1].Selected = true;
				selector.Controls.OfType<CheckBox>().Single().Checked = true;
				selector.AcceptButton.PerformClick();
			};
			timer.Start();
			Form form = app.StartApp();
			timer.Dispose();
			try
			{
				LVGraphModule module = Assert.IsType<LVGraphModule>(app.CurrentModule);
				Assert.Equal(ModuleConnectionMode.StandAlone, module.ConnectionMode);
				Assert.IsType<LVGraphModuleForm>(form);
				Assert.Same(module.ModuleForm, form);
			}
			finally
			{
				app.Dispose();
				if (form != null)
					form.Dispose();
			}
		}
	}
}
