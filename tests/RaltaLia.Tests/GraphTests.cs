/*
 * Opens the Graph instrument the way its host does, hands it a two-column table through its proxy
 * once loaded, and plots Time against Power. Each test then reads the first curve from the graphic
 * panel to check its points, the axis types for LinLin and LinLog, manual Y scale limits and X
 * inversion. Each test closes the module's form in a finally.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Instruments;
using RaltaLia.Instruments.LVGraph;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The Graph opened as the host does: module, app, proxy from LVGraphFactory, then the data
	/// table's columns handed through AddGraphSetting/AddGraphData once the instrument is loaded.
	/// </summary>
	public class GraphTests
	{
		static LVGraphModule Open()
		{
			LVGraphModule module = new LVGraphModule(IntPtr.Zero);
			LVGraph app = new LVGraph(module);
			IGraphProxy proxy = (IGraphProxy)new LVGraphFactory().CreateInstance(typeof(IWindowsFormProxy), null);
			app.Loaded += delegate
			{
				proxy.AddGraphSetting(new ArrayList { "Time", "Power" }, new ArrayList { "s", "W" });
				// Time 1, 2, 5 s is paired with Power 10, 20.5, 40 W, which the curve holds as (1,
				// 10), (2, 20.5) and (5, 40).
				proxy.AddGraphData(new ArrayList { new ArrayList { "1", "2", "5" }, new ArrayList { "10", "20.5", "40" } });
			};
			module.ModuleForm.Show();
			Application.DoEvents();
			// As in the settings panel: Time on X, Power on the first Y axis (index 0 is the placeholder).
			((LVComboBoxSetting)module.Settings[(int)LVGraphSettings.Setting.XAxis]).SetValueFromIndex(1);
			((LVComboBoxSetting)module.Settings[(int)LVGraphSettings.Setting.YAxis1]).SetValueFromIndex(2);
			return module;
		}

		static LVGraphicCurve FirstTrace(LVGraphModule module)
		{
			LVGraphGraphicPanel panel = ((LVGraphModuleForm)module.ModuleForm).GraphGraphicPanel;
			// traces is private to the panel and is read by reflection; element 0 is the first
			// curve.
			return ((LVGraphicCurve[])typeof(LVGraphGraphicPanel).GetField("traces", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel))[0];
		}

		static void Close(LVGraphModule module)
		{
			module.ModuleForm.Close();
		}

		[Fact]
		public void HandedColumnsGiveTheCurveInLinLin()
		{
			LVGraphModule module = Open();
			try
			{
				LVGraphicCurve trace = FirstTrace(module);
				// ArrayList.ToArray gives object[], so the points are compared one by one as boxed
				// PointF values.
				Assert.Equal(new object[] { new PointF(1, 10), new PointF(2, 20.5f), new PointF(5, 40) }, trace.Data.ToArray());
				Assert.IsType<LVGraphicLinAxis>(trace.HorizontalAxis);
				Assert.IsType<LVGraphicLinAxis>(trace.VerticalAxis);
			}
			finally
			{
				Close(module);
			}
		}

		[Fact]
		public void HandedColumnsGiveTheCurveInLinLog()
		{
			LVGraphModule module = Open();
			try
			{
				// The curve is read after the graph type changes, and in LinLog it is the
				// horizontal axis that becomes logarithmic.
				module.Settings[(int)LVGraphSettings.Setting.GraphType].Value = LVGraphSettings.GraphType.LinLog;
				LVGraphicCurve trace = FirstTrace(module);
				Assert.Equal(new object[] { new PointF(1, 10), new PointF(2, 20.5f), new PointF(5, 40) }, trace.Data.ToArray());
				Assert.IsType<LVGraphicLogAxis>(trace.HorizontalAxis);
				Assert.IsType<LVGraphicLinAxis>(trace.VerticalAxis);
			}
			finally
			{
				Close(module);
			}
		}

		[Fact]
		public void ManualScaleSetsTheAxisLimits()
		{
			LVGraphModule module = Open();
			try
			{
				module.Settings[(int)LVGraphSettings.Setting.YScale].Value = AutoManualEnum.Manual;
				module.Settings[(int)LVGraphSettings.Setting.YScaleMin].Value = -50f;
				module.Settings[(int)LVGraphSettings.Setting.YScaleMax].Value = 150f;
				module.Settings[(int)LVGraphSettings.Setting.YInterval].Value = 25f;
				LVGraphicAxis y = FirstTrace(module).VerticalAxis;
				// Min, max and spacing are compared as one array, so a failure shows all three.
				Assert.Equal(new float[] { -50, 150, 25 }, new float[] { y.Min, y.Max, y.Spacing });
			}
			finally
			{
				Close(module);
			}
		}

		[Fact]
		public void InvertXReversesTheAxis()
		{
			LVGraphModule module = Open();
			try
			{
				// The axis is taken before the setting changes, so the test requires the same axis
				// object to be updated in place rather than replaced.
				LVGraphicAxis x = FirstTrace(module).HorizontalAxis;
				module.Settings[(int)LVGraphSettings.Setting.XInversion].Value = OnOffEnumFullText.On;
				Assert.True(x.Invert);
				module.Settings[(int)LVGraphSettings.Setting.XInversion].Value = OnOffEnumFullText.Off;
				Assert.False(x.Invert);
			}
			finally
			{
				Close(module);
			}
		}
	}
}
