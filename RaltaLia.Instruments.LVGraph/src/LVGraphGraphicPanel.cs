/*
 * Plots up to three table columns as curves against a chosen X column, in a dockable window, on
 * linear or logarithmic scales. The caller passes columns through AddGraphData and unit strings
 * through AddGraphUnits. When graphicPanel raises Load, OnLoad builds four grids, four axes, three
 * traces and a title, and subscribes OnSettingsChanged to the module's graph settings. New data
 * and the axis-related setting changes run one chain: UpdateTrace rebuilds point lists from the
 * stored columns, UpdateAxisLimit takes their extents, UpdateGraph turns those into axis limits,
 * steps and grid division counts, and LVThreadSafe.Refresh repaints. The column indexes, the data
 * and units lists and the two auto-scale flags are state shared by that chain, so an index must be
 * set before the data or setting change that uses it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Globalization;

using RaltaLia;
using RaltaLia.Windows.Forms;
using Orientation = RaltaLia.Windows.Forms.Orientation;

namespace RaltaLia.Instruments.LVGraph
{
    /// <summary>
	/// Summary description for LVGraphGraphicPanel.
	/// </summary>
	public class LVGraphGraphicPanel : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		#region attributes

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Hosts every drawable. In OnLoad each grid, axis, trace and the title is attached to one
		/// of its regions, and Print hands the drawing to it.
		/// </summary>
		private LVGraphicPanel graphicPanel;
		/// <summary>
		/// Auto scaling divides the data range by this and truncates the result to an integer step,
		/// with a floor of 1. A range of 47 gives 47/20 = 2.35, so step 2. A range of 39 gives step
		/// 1 and 39 divisions, while 40 gives step 2 and 20 divisions.
		/// </summary>
		public const float SPACING_FACTOR = 20.0f;
		
		//axis
		private LVGraphicLinAxis graphicHAxis = new LVGraphicLinAxis();
		/// <summary>
		/// Each direction has a linear and a log axis. GraphType switches one of each pair on and
		/// makes the traces use it, and UpdateGraph keeps the limits of both current.
		/// </summary>
		private LVGraphicLogAxis graphicHLogAxis = new LVGraphicLogAxis();
		private LVGraphicLinAxis graphicVAxis = new LVGraphicLinAxis();
		private LVGraphicLogAxis graphicVLogAxis = new LVGraphicLogAxis();
		
		//grid
		private LVGraphicGrid graphicGrid = new LVGraphicGrid();
		/// <summary>
		/// There is one grid per graph type: the cartesian grid, a grid with log X (AbLog), one
		/// with log Y (OrLog), and one log in both directions. Only the grid matching GraphType has
		/// DoDraw set.
		/// </summary>
		private LVGraphicAbLogGrid graphicAbLogGrid = new LVGraphicAbLogGrid();
		private LVGraphicOrLogGrid graphicOrLogGrid = new LVGraphicOrLogGrid();
		private LVGraphicLogGrid graphicLogGrid = new LVGraphicLogGrid();

		//traces
		private LVGraphicPointCurve[] traces = new LVGraphicPointCurve[3];

		//axis title
		private LVGraphicTitle graphicTitle = new LVGraphicTitle();
		
		/// <summary>
		/// These are column numbers picked in the axis combo boxes, counted from 1, so column n is
		/// data[n-1]. For X, 0 plots each value against its row number. For a Y trace, 0 leaves the
		/// trace hidden and empty.
		/// </summary>
		private int indexX;
		private int indexY1;
		private int indexY2;
		private int indexY3;

		/// <summary>
		/// Holds one ArrayList per table column, each holding that column's cell values.
		/// AddGraphData replaces the reference rather than copying the list. unitsList is indexed
		/// the same way, with one unit string per column.
		/// </summary>
		private ArrayList data = new ArrayList();
		private ArrayList unitsList = new ArrayList();
		
		/// <summary>
		/// Both flags start in auto mode and change only when the XScale or YScale setting changes.
		/// While a flag is true, UpdateGraph derives limits from the trace extents; otherwise it
		/// uses the manual min, max and interval settings.
		/// </summary>
		private bool xAxisAuto = true;
		private bool yAxisAuto = true;
		#endregion

		#region constructor

		/// <summary>
		/// Only creates the three traces. Their axes, colors and panel placement are set in OnLoad,
		/// when graphicPanel raises Load.
		/// </summary>
		public LVGraphGraphicPanel()
		{
			InitializeComponent();		
			this.traces[0] = new LVGraphicPointCurve();
			this.traces[1] = new LVGraphicPointCurve();
			this.traces[2] = new LVGraphicPointCurve();			
		}	
		#endregion

		#region methods

		/// <summary>
		/// These are plain accessors over the column indexes. Setting one rebuilds no trace, so a
		/// caller that changes indexes needs a following AddGraphData to see the effect.
		/// </summary>
		public int IndexX
		{
			get {return indexX;}
		   set{indexX = value ;}
		} 
 		public int IndexY1
		{
			get {return indexY1;}
			set{indexY1 = value;}
		}
		public int IndexY2
		{
			get {return indexY2;}
			set{indexY2 = value;}
		}
		public int IndexY3
		{
			get {return indexY3;}
			set{indexY3 = value;}
		}

		/// <summary>
		/// Subscribes OnSettingsChanged to the four column-choice settings only, the same handler
		/// OnLoad attaches to every graph setting.
		/// </summary>
		public void AddGraphSetting()
		{
			LVGraphSettings setting = (LVGraphSettings)LVGraph.GetApp().Module.Settings;

			setting[LVGraphSettings.Setting.XAxis].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[(int)LVGraphSettings.Setting.YAxis1].SettingChanged += new EventHandler(OnSettingsChanged);
			setting[(int)LVGraphSettings.Setting.YAxis2].SettingChanged += new EventHandler(OnSettingsChanged);
			setting[(int)LVGraphSettings.Setting.YAxis3].SettingChanged += new EventHandler(OnSettingsChanged);
		}

		/// <summary>
		/// Only stores the list. The axes read units from it in UpdateUnits, which runs on column,
		/// Y-axis or Scale setting changes and not here.
		/// </summary>
		public void AddGraphUnits(ArrayList units)
		{
			this.unitsList = units;
		}

		/// <summary>
		/// Rebuilds all three traces from the new columns using the current indexes, then rescales
		/// the axes and repaints. Axis units are not refreshed by this call.
		/// </summary>
		public void AddGraphData(ArrayList dataFromTable)
		{
			data = dataFromTable;
			//update traces
			UpdateTrace(traces[0],indexX,indexY1);
			UpdateTrace(traces[1],indexX,indexY2);
			UpdateTrace(traces[2],indexX,indexY3);
			UpdateAxisLimit();
			LVThreadSafe.Refresh(this);
		}

		/// <summary>
		/// Draws the whole graph panel, with every drawable, onto the Graphics the caller supplies,
		/// such as a print page.
		/// </summary>
		public void Print(System.Drawing.Graphics g)
		{
			graphicPanel.Print(g);
			
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose. A finalizer pass (disposing
			// false) goes straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.graphicPanel = new LVGraphicPanel();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\DataTableNET0.chm";
			// 
			// graphicPanel
			// 
			this.graphicPanel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.graphicPanel.BackColor = global::System.Drawing.SystemColors.Control;
			this.graphicPanel.EastPanelcolor = global::System.Drawing.SystemColors.Control;
			this.graphicPanel.EastPanelWidth = 40;
			this.graphicPanel.Location = new global::System.Drawing.Point(0, 0);
			this.graphicPanel.MainPanelcolor = global::System.Drawing.Color.White;
			this.graphicPanel.Name = "graphicPanel";
			this.graphicPanel.NorthPanelcolor = global::System.Drawing.SystemColors.Control;
			this.graphicPanel.NorthPanelWidth = 24;
			this.graphicPanel.ScalePanel = 1;
			this.graphicPanel.ScrollablePanel = false;
			this.graphicPanel.SelectableCurve = false;
			this.graphicPanel.Size = new global::System.Drawing.Size(1102, 885);
			this.graphicPanel.SouthPanelcolor = global::System.Drawing.SystemColors.Control;
			this.graphicPanel.SouthPanelWidth = 50;
			this.graphicPanel.TabIndex = 0;
			this.graphicPanel.WestPanelcolor = global::System.Drawing.SystemColors.Control;
			this.graphicPanel.WestPanelWidth = 60;
			this.graphicPanel.Load += new global::System.EventHandler(this.OnLoad);
			// 
			// LVGraphGraphicPanel
			// 
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new global::System.Drawing.Size(1102, 885);
			this.CloseButton = false;
			this.ControlBox = false;
			this.Controls.Add(this.graphicPanel);
			this.HelpFileName = "DataTableNET0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "html/Graph.htm");
			this.HelpKeyword = "html/Graph.htm";
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\DataTableNET0.chm";
			this.HelpNavigator = global::System.Windows.Forms.HelpNavigator.Topic;
			this.mHelpProvider.SetHelpNavigator(this, global::System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVGraphGraphicPanel";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Event Handlers

		/// <summary>
		/// Dispatches on the Id of the LVSetting that raised SettingChanged, so sender must be an
		/// LVSetting, and a combo-box setting for the four column cases. Each case, or the method
		/// it calls, casts Value to the type that setting holds: an enum, a Color, a float or a
		/// string.
		/// </summary>
		private void OnSettingsChanged(object sender, EventArgs e)
		{
			LVGraphSettings setting = (LVGraphSettings)LVGraph.GetApp().Module.Settings;	
			switch(((LVSetting)sender).Id)
			{
				case (int)LVGraphSettings.Setting.XAxis:
					// GetIndexFromValue turns the selected entry into its position, which is used
					// directly as the 1-based column number, with 0 meaning row numbers. Every
					// trace uses X, so all three are rebuilt.
					indexX = ((LVComboBoxSetting)sender).GetIndexFromValue(((LVSetting)sender).Value);					
					//update curves
					UpdateTrace(traces[0],indexX,indexY1);
					UpdateTrace(traces[1],indexX,indexY2);
					UpdateTrace(traces[2],indexX,indexY3);	
					UpdateAxisLimit();
					UpdateUnits();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.YAxis1:
					indexY1 = ((LVComboBoxSetting)sender).GetIndexFromValue(((LVSetting)sender).Value);
					((LVGraphicDrawable)traces[0]).DoDraw = (indexY1!=0);
					UpdateTrace(traces[0],indexX,indexY1);	
					UpdateAxisLimit();
					UpdateUnits();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.YAxis2:
					indexY2 = ((LVComboBoxSetting)sender).GetIndexFromValue(((LVSetting)sender).Value);
					((LVGraphicDrawable)traces[1]).DoDraw = (indexY2!=0);
					UpdateTrace(traces[1],indexX,indexY2);	
					UpdateAxisLimit();
					UpdateUnits();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.YAxis3:
					indexY3 = ((LVComboBoxSetting)sender).GetIndexFromValue(((LVSetting)sender).Value);
					((LVGraphicDrawable)traces[2]).DoDraw = (indexY3!=0);
					UpdateTrace(traces[2],indexX,indexY3);	
					UpdateAxisLimit();
					UpdateUnits();
					LVThreadSafe.Refresh(this);
					break;
				// Shows one grid and one axis per direction for the chosen type. It points every
				// trace at the shown axes, so each curve is mapped through the scale that is
				// drawn. A value matching no branch changes nothing here but still rescales.
				case (int)LVGraphSettings.Setting.GraphType:
					if((int)((LVSetting)sender).Value == (int)LVGraphSettings.GraphType.LinLin) //cartesian (lin/lin)
					{	
						//grid
						graphicGrid.DoDraw = true;
						graphicAbLogGrid.DoDraw = false;
						graphicOrLogGrid.DoDraw = false;
						graphicLogGrid.DoDraw = false;

						//axis
						graphicHAxis.DoDraw = true;
						graphicVAxis.DoDraw = true;
						graphicHLogAxis.DoDraw = false;
						graphicVLogAxis.DoDraw = false;

						//traces
						traces[0].HorizontalAxis = graphicHAxis;
						traces[0].VerticalAxis = graphicVAxis;
						traces[1].HorizontalAxis = graphicHAxis;
						traces[1].VerticalAxis = graphicVAxis;
						traces[2].HorizontalAxis = graphicHAxis;
						traces[2].VerticalAxis = graphicVAxis;
													
					}
	
					else if(((LVGraphSettings.GraphType)((LVSetting)sender).Value) == LVGraphSettings.GraphType.LinLog) //LinLog
					{
						//grid
						graphicGrid.DoDraw = false;
						graphicAbLogGrid.DoDraw = true;
						graphicOrLogGrid.DoDraw = false;
						graphicLogGrid.DoDraw = false;

						//axis
						graphicHAxis.DoDraw = false;
						graphicVAxis.DoDraw = true;
						graphicHLogAxis.DoDraw = true;
						graphicVLogAxis.DoDraw = false;
					
						//trace
						traces[0].HorizontalAxis = graphicHLogAxis;
						traces[0].VerticalAxis = graphicVAxis;
						traces[1].HorizontalAxis = graphicHLogAxis;
						traces[1].VerticalAxis = graphicVAxis;
						traces[2].HorizontalAxis = graphicHLogAxis;
						traces[2].VerticalAxis = graphicVAxis;
					
					}
					else if(((LVGraphSettings.GraphType)((LVSetting)sender).Value) == LVGraphSettings.GraphType.LogLin) //LogLin
					{
						//grid
						graphicGrid.DoDraw = false;
						graphicAbLogGrid.DoDraw = false;
						graphicOrLogGrid.DoDraw = true;
						graphicLogGrid.DoDraw = false;

						//axis
						graphicHAxis.DoDraw = true;
						graphicVAxis.DoDraw = false;
						graphicHLogAxis.DoDraw = false;
						graphicVLogAxis.DoDraw = true;
					
						//trace
						traces[0].HorizontalAxis = graphicHAxis;
						traces[0].VerticalAxis = graphicVLogAxis;
						traces[1].HorizontalAxis = graphicHAxis;
						traces[1].VerticalAxis = graphicVLogAxis;
						traces[2].HorizontalAxis = graphicHAxis;
						traces[2].VerticalAxis = graphicVLogAxis;
					
					}
					else if(((LVGraphSettings.GraphType)((LVSetting)sender).Value) == LVGraphSettings.GraphType.LogLog) //LogLog
					{
						//grid
						graphicGrid.DoDraw = false;
						graphicAbLogGrid.DoDraw = false;
						graphicOrLogGrid.DoDraw = false;
						graphicLogGrid.DoDraw = true;

						//axis
						graphicHAxis.DoDraw = false;
						graphicVAxis.DoDraw = false;
						graphicHLogAxis.DoDraw = true;
						graphicVLogAxis.DoDraw = true;
					
						//trace
						traces[0].HorizontalAxis = graphicHLogAxis;
						traces[0].VerticalAxis = graphicVLogAxis;
						traces[1].HorizontalAxis = graphicHLogAxis;
						traces[1].VerticalAxis = graphicVLogAxis;
						traces[2].HorizontalAxis = graphicHLogAxis;
						traces[2].VerticalAxis = graphicVLogAxis;
					
					}
					// UpdateGraph always sets both the linear and the log axes, so the pair that
					// was just shown already has current limits.
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				// Scale picks which trace, or all of them, sets the limits and the Y units, so
				// both are recomputed.
				case (int)LVGraphSettings.Setting.Scale:
					UpdateAxisLimit();
					UpdateUnits();	
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.Display:
					// CurvesAndDots turns on both lines and dots, Curves or Dots turns on only
					// one, and any other value turns both off.
					LVGraphSettings.Display display = (LVGraphSettings.Display)((LVSetting)sender).Value;
					for(int i=0;i<traces.Length;i++)
					{
						traces[i].ShowCurves = (display == LVGraphSettings.Display.Curves || display == LVGraphSettings.Display.CurvesAndDots);
						traces[i].ShowPoints = (display == LVGraphSettings.Display.Dots || display == LVGraphSettings.Display.CurvesAndDots);
					}
					LVThreadSafe.Refresh(this);
					break;

				// The same color fills all five regions of the graphic panel and the window, so
				// the margins around the plot match its background.
				case (int)LVGraphSettings.Setting.BackgroundColor :
					this.graphicPanel.BackColor = (Color)((LVSetting)sender).Value;
					this.graphicPanel.NorthPanelcolor = (Color)((LVSetting)sender).Value;
					this.graphicPanel.SouthPanelcolor = (Color)((LVSetting)sender).Value;
					this.graphicPanel.WestPanelcolor = (Color)((LVSetting)sender).Value;
					this.graphicPanel.EastPanelcolor = (Color)((LVSetting)sender).Value;
					this.graphicPanel.MainPanelcolor = (Color)((LVSetting)sender).Value;
					this.BackColor = (Color)((LVSetting)sender).Value;
					LVThreadSafe.Refresh(this);
					break;
				// Frame color goes to the cartesian grid border and to all four axes, shown or
				// not, so the color holds after a later GraphType switch.
				case (int)LVGraphSettings.Setting.FrameColor:
					this.graphicGrid.BorderColor = (Color)((LVSetting)sender).Value;
					this.graphicHAxis.ItemColor = (Color)((LVSetting)sender).Value;
					this.graphicVAxis.ItemColor = (Color)((LVSetting)sender).Value;
					this.graphicHLogAxis.ItemColor = (Color)((LVSetting)sender).Value;
					this.graphicVLogAxis.ItemColor = (Color)((LVSetting)sender).Value;
					LVThreadSafe.Refresh(this);
					break;
				// Text color also reaches the hidden axes, for the same reason.
				case (int)LVGraphSettings.Setting.TextsColor:
					this.graphicHAxis.TextColor = (Color)((LVSetting)sender).Value;
					this.graphicVAxis.TextColor = (Color)((LVSetting)sender).Value;
					this.graphicHLogAxis.TextColor = (Color)((LVSetting)sender).Value;
					this.graphicVLogAxis.TextColor = (Color)((LVSetting)sender).Value;
					LVThreadSafe.Refresh(this);
					break;
				// Only the cartesian grid takes the new grid color in this case.
				case (int)LVGraphSettings.Setting.GridColor:
					this.graphicGrid.ItemColor = (Color)((LVSetting)sender).Value;
					LVThreadSafe.Refresh(this);
					break;
				// A trace's line color and dot color follow a single setting.
				case (int)LVGraphSettings.Setting.Trace1Color:
					this.traces[0].ItemColor = (Color)((LVSetting)sender).Value;
					traces[0].DotColor = (Color)((LVSetting)sender).Value;
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.Trace2Color:
					this.traces[1].ItemColor = (Color)((LVSetting)sender).Value;
					traces[1].DotColor = (Color)((LVSetting)sender).Value;
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.Trace3Color:
					this.traces[2].ItemColor = (Color)((LVSetting)sender).Value;	
					traces[2].DotColor = (Color)((LVSetting)sender).Value;	
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.XInversion:
					if((OnOffEnumFullText)setting[(int)LVGraphSettings.Setting.XInversion].Value == OnOffEnumFullText.On)
					{
						InvertGraphX(true);
					}
					else
					{
						InvertGraphX(false);
					}
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.XScale:
					// Manual mode reads limits from XScaleMin, XScaleMax and XInterval in
					// UpdateGraph; those settings only cause a recalculation.
					xAxisAuto = ((AutoManualEnum)((LVSetting)sender).Value == AutoManualEnum.Auto);
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				// Manual limits are read only while xAxisAuto is false. In auto mode this rescales
				// from the data and the axes stay as they were.
				case (int)LVGraphSettings.Setting.XScaleMin:
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.XScaleMax:	
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.XInterval:
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				// Works like XScale for the vertical axes, with manual limits from YScaleMin,
				// YScaleMax and YInterval.
				case (int)LVGraphSettings.Setting.YScale:
					yAxisAuto = ((AutoManualEnum)((LVSetting)sender).Value == AutoManualEnum.Auto);
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.YScaleMin:
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.YScaleMax:	
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.YInterval:
					UpdateAxisLimit();
					LVThreadSafe.Refresh(this);
					break;
				// Title changes affect text only and need no rescale.
				case (int)LVGraphSettings.Setting.GraphTitle:
					UpdateGraphTitle();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.XAxisTitle:
					UpdateXAxisTitle();
					LVThreadSafe.Refresh(this);
					break;
				case (int)LVGraphSettings.Setting.YAxisTitle:
					UpdateYAxisTitle();
					LVThreadSafe.Refresh(this);
					break;
			}		
		}

		/// <summary>
		/// Runs when graphicPanel raises Load, so settings are wired and drawables built only once
		/// the panel loads. Each drawable takes its first colors from the current settings. Each is
		/// added to the region it draws in: grids and traces in the main area, horizontal axes
		/// south, vertical axes west, the title north.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			//menu setting
			LVGraphSettings setting = (LVGraphSettings)LVGraph.GetApp().Module.Settings;
			setting[LVGraphSettings.Setting.XAxis].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.YAxis1].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.YAxis2].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.YAxis3].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.GraphType].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.Scale].SettingChanged += new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.Display].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.BackgroundColor].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.FrameColor].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.TextsColor].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.GridColor].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.Trace1Color].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.Trace2Color].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.Trace3Color].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.XInversion].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.XScale].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.XScaleMax].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.XInterval].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.YScale].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.YScaleMax].SettingChanged +=new EventHandler(OnSettingsChanged);
			setting[LVGraphSettings.Setting.YInterval].SettingChanged +=new EventHandler(OnSettingsChanged);
            setting[LVGraphSettings.Setting.XScaleMin].SettingChanged +=new EventHandler(OnSettingsChanged);
            setting[LVGraphSettings.Setting.YScaleMin].SettingChanged +=new EventHandler(OnSettingsChanged);
            setting[LVGraphSettings.Setting.GraphTitle].SettingChanged += new EventHandler(OnSettingsChanged);
            setting[LVGraphSettings.Setting.XAxisTitle].SettingChanged += new EventHandler(OnSettingsChanged);
            setting[LVGraphSettings.Setting.YAxisTitle].SettingChanged += new EventHandler(OnSettingsChanged);

			//graphic setting
			this.BackColor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicPanel.BackColor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicPanel.NorthPanelcolor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicPanel.SouthPanelcolor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicPanel.WestPanelcolor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicPanel.EastPanelcolor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicPanel.MainPanelcolor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;

			// grid cart
			this.graphicGrid.VerticalDivisionNb = 10;
			this.graphicGrid.HorizontalDivisionNb = 8;
			this.graphicGrid.BackgroundColor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicGrid.BorderColor = (Color)setting[LVGraphSettings.Setting.FrameColor].Value;
			this.graphicGrid.ItemColor = (Color)setting[LVGraphSettings.Setting.GridColor].Value;
			this.graphicGrid.DoDraw = true;
			this.graphicPanel.AddDrawableToPanel(this.graphicGrid,Orientation.MainPanel);
			
			//grid AbLog
			this.graphicAbLogGrid.VerticalDivisionNb = 4;
			this.graphicAbLogGrid.VerticalSubDivisionNb = 9;
			this.graphicAbLogGrid.HorizontalDivisionNb = 8;
			this.graphicAbLogGrid.BackgroundColor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicAbLogGrid.BorderColor = (Color)setting[LVGraphSettings.Setting.FrameColor].Value;
			this.graphicAbLogGrid.ItemColor = (Color)setting[LVGraphSettings.Setting.GridColor].Value;
			this.graphicAbLogGrid.DoDraw = false;
			this.graphicPanel.AddDrawableToPanel(this.graphicAbLogGrid,Orientation.MainPanel);

			//grid OrLog
			this.graphicOrLogGrid.VerticalDivisionNb =10;
			this.graphicOrLogGrid.HorizontalDivisionNb = 3;
			this.graphicOrLogGrid.HorizontalSubDivisionNb = 9;
			this.graphicOrLogGrid.BackgroundColor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicOrLogGrid.BorderColor = (Color)setting[LVGraphSettings.Setting.FrameColor].Value;
			this.graphicOrLogGrid.ItemColor = (Color)setting[LVGraphSettings.Setting.GridColor].Value;
			this.graphicOrLogGrid.DoDraw = false;
			this.graphicPanel.AddDrawableToPanel(this.graphicOrLogGrid,Orientation.MainPanel);

			//grid log
			this.graphicLogGrid.VerticalDivisionNb =4;
			this.graphicLogGrid.VerticalSubDivisionNb = 9;
			this.graphicLogGrid.HorizontalDivisionNb = 3;
			this.graphicLogGrid.HorizontalSubDivisionNb = 9;
			this.graphicLogGrid.BackgroundColor = (Color)setting[LVGraphSettings.Setting.BackgroundColor].Value;
			this.graphicLogGrid.BorderColor = (Color)setting[LVGraphSettings.Setting.FrameColor].Value;
			this.graphicLogGrid.ItemColor = (Color)setting[LVGraphSettings.Setting.GridColor].Value;
			this.graphicLogGrid.DoDraw = false;		
			this.graphicPanel.AddDrawableToPanel(this.graphicLogGrid,Orientation.MainPanel);
			
			//axis

			//H
			this.graphicHAxis.Min = 0.0f;
			this.graphicHAxis.Max = 10.0f;
			this.graphicHAxis.Spacing = 1.0f;
			this.graphicHAxis.Orientation = Orientation.SouthPanel;
			this.graphicHAxis.ShowNumbers = true;
			this.graphicHAxis.ShowFirstNumber = true;
			this.graphicHAxis.ShowLastNumber = false;
			this.graphicHAxis.ShowUnits = true;
			this.graphicHAxis.ItemColor = (Color)setting[LVGraphSettings.Setting.FrameColor].Value;
			this.graphicHAxis.TextColor = (Color)setting[LVGraphSettings.Setting.TextsColor].Value;
			this.graphicHAxis.DoDraw = true;
			this.graphicHAxis.ScaleFormat = "0.###";
			this.graphicPanel.AddDrawableToPanel(this.graphicHAxis,Orientation.SouthPanel);


			//Hlog
			this.graphicHLogAxis.Min = 0.0f;
			this.graphicHLogAxis.Max = 4.0f;
			this.graphicHLogAxis.Spacing = 1.0f;
			this.graphicHLogAxis.SubSpacing = 9;
			this.graphicHLogAxis.Orientation = Orientation.SouthPanel;
			this.graphicHLogAxis.ShowNumbers = false;
			this.graphicHLogAxis.ShowFirstNumber = true;
			this.graphicHLogAxis.ShowLastNumber = true;
			this.graphicHLogAxis.ShowUnits = true;
			this.graphicHLogAxis.ItemColor = (Color)setting[LVGraphSettings.Setting.FrameColor].Value;
			this.graphicHLogAxis.TextColor = (Color)setting[LVGraphSettings.Setting.TextsColor].Value;
			this.graphicHLogAxis.DoDraw = false;
			this.graphicPanel.AddDrawableToPanel(this.graphicHLogAxis,Orientation.SouthPanel);


			//V
			this.graphicVAxis.Min = 0.0f;
			this.graphicVAxis.Max = 8.0f;
			this.graphicVAxis.Spacing = 1.0f;
			this.graphicVAxis.Orientation = Orientation.WestPanel;
			this.graphicVAxis.ShowNumbers = true;
			this.graphicVAxis.ShowFirstNumber = true;
			this.graphicVAxis.ShowLastNumber = false;
			this.graphicVAxis.ShowUnits = true;
			this.graphicVAxis.ItemColor = (Color)setting[LVGraphSettings.Setting.FrameColor].Value;
			this.graphicVAxis.TextColor = (Color)setting[LVGraphSettings.Setting.TextsColor].Value;
			this.graphicVAxis.DoDraw = true;
			this.graphicVAxis.ScaleFormat = "0.###";
			this.graphicPanel.AddDrawableToPanel(this.graphicVAxis,Orientation.WestPanel);

			//Vlog
			this.graphicVLogAxis.Min = 0.0f;
			this.graphicVLogAxis.Max = 3.0f;
			this.graphicVLogAxis.Spacing = 1.0f;
			this.graphicVLogAxis.SubSpacing = 9;
			this.graphicVLogAxis.Orientation = Orientation.WestPanel;
			this.graphicVLogAxis.ShowNumbers = false;
			this.graphicVLogAxis.ShowFirstNumber = true;
			this.graphicVLogAxis.ShowLastNumber = true;
			this.graphicVLogAxis.ShowUnits = true;
			this.graphicVLogAxis.ItemColor = (Color)setting[LVGraphSettings.Setting.FrameColor].Value;
			this.graphicVLogAxis.TextColor = (Color)setting[LVGraphSettings.Setting.TextsColor].Value;
			this.graphicVLogAxis.DoDraw = false;
			this.graphicPanel.AddDrawableToPanel(this.graphicVLogAxis,Orientation.WestPanel);

			//curves
			//trace 1
			this.traces[0].HorizontalAxis = this.graphicHAxis;
			this.traces[0].VerticalAxis = this.graphicVAxis;
			this.traces[0].ShowPoints = ((LVGraphSettings.Display)setting[LVGraphSettings.Setting.Display].Value != LVGraphSettings.Display.Curves);
			this.traces[0].DoDraw = false;
			this.traces[0].ItemColor = (Color)setting[LVGraphSettings.Setting.Trace1Color].Value;
			traces[0].DotColor = (Color)setting[LVGraphSettings.Setting.Trace1Color].Value;
			traces[0].DotRadius = 1.6f;
			this.graphicPanel.AddDrawableToPanel(this.traces[0],Orientation.MainPanel);
			
			//trace 2
			this.traces[1].HorizontalAxis = this.graphicHAxis;
			this.traces[1].VerticalAxis = this.graphicVAxis;
			this.traces[1].ShowPoints = ((LVGraphSettings.Display)setting[LVGraphSettings.Setting.Display].Value != LVGraphSettings.Display.Curves);
			this.traces[1].DoDraw = false;
			this.traces[1].ItemColor = (Color)setting[LVGraphSettings.Setting.Trace2Color].Value;
			traces[1].DotColor = (Color)setting[LVGraphSettings.Setting.Trace2Color].Value;
			traces[1].DotRadius = 1.6f;
			this.graphicPanel.AddDrawableToPanel(this.traces[1],Orientation.MainPanel);
			
			//trace 3
			this.traces[2].HorizontalAxis = this.graphicHAxis;
			this.traces[2].VerticalAxis = this.graphicVAxis;
			this.traces[2].ShowPoints = ((LVGraphSettings.Display)setting[LVGraphSettings.Setting.Display].Value != LVGraphSettings.Display.Curves);
			this.traces[2].DoDraw = false;
			this.traces[2].ItemColor = (Color)setting[LVGraphSettings.Setting.Trace3Color].Value;
			traces[2].DotColor = (Color)setting[LVGraphSettings.Setting.Trace3Color].Value;
			traces[2].DotRadius = 1.6f;
			this.graphicPanel.AddDrawableToPanel(this.traces[2],Orientation.MainPanel);

			//axis title
			this.graphicTitle.Text = "";
			this.graphicTitle.DoDraw = true;
			this.graphicPanel.AddDrawableToPanel(this.graphicTitle,Orientation.NorthPanel);
		}

		/// <summary>
		/// Refills one trace from the stored columns. With x equal to 0, each cell of column y is
		/// plotted at x = row + 1. Otherwise rows pair column x with column y up to the shorter
		/// column. Cells convert with en-US culture, so a string value must use a dot as decimal
		/// separator.
		/// </summary>
		private void UpdateTrace(LVGraphicCurve trace, int x, int y)
		{
			int nbMin;
			// Cleared first so a trace never mixes points from an earlier column choice; an
			// out-of-range y leaves it empty.
			trace.ClearData();
			if(x == 0)
			{
				// y - 1 must be a valid column: data.Count > y - 1 together with y > 0 means 1 ≤ y
				// ≤ data.Count.
				if(data.Count>y-1 && y>0)
				{					
					for(int row=0;row<((ArrayList)data[y-1]).Count;row++)
					{
                        try
						{
							trace.AddData(row+1,Convert.ToSingle(((ArrayList)data[y-1])[row], new CultureInfo("en-US")));                            
                        }
                        catch
						{	
							//test if previous and next exist
							try
							{
                                // A cell that fails to convert is replaced by the mean of its two
                                // neighbours, so values 1, "abc", 3 give the point (2, 2). If a
                                // neighbour is missing (first or last row) or also fails, this
                                // throws too and the point becomes 0.
                                trace.AddData(row + 1, (Convert.ToSingle(((ArrayList)data[y - 1])[row - 1], new CultureInfo("en-US")) + Convert.ToSingle(((ArrayList)data[y - 1])[row + 1], new CultureInfo("en-US"))) / 2.0f);							
							}
							catch
							{
								trace.AddData(row+1,0);
							}
						}	
					}				
				}			
			}
			else
			{
				// Both columns must exist: with 3 columns, x and y may each be 1 to 3.
				if(data.Count>x-1 && data.Count>y-1 && y>0)
				{
					// Rows past the shorter column are dropped, so columns of 5 and 8 cells give 5
					// points.
					nbMin = Math.Min(((ArrayList)data[x-1]).Count,((ArrayList)data[y-1]).Count);
					for(int row=0;row<nbMin;row++)
					{
                        try
						{
							trace.AddData(Convert.ToSingle(((ArrayList)data[x-1])[row], new CultureInfo("en-US")),Convert.ToSingle(((ArrayList)data[y-1])[row], new CultureInfo("en-US")));
						}
						catch
						{
							// Unlike the row-number case there is no neighbour averaging; a failed
							// pair plots at the origin.
							trace.AddData(0,0);
						}
					}				
				}				
			}
		}
		

		/// <summary>
		/// Scans every point for the largest X and the largest Y separately, so the result need not
		/// be a point of the trace. An empty trace returns negative infinity on both.
		/// </summary>
		private PointF GetTraceMax(LVGraphicCurve trace)
		{
			PointF ptMax = new PointF(float.NegativeInfinity,float.NegativeInfinity);
			for(int row=0;row<trace.Data.Count;row++)
			{
				//x
				if(((PointF)trace.Data[row]).X > ptMax.X)
				{
					ptMax.X = ((PointF)trace.Data[row]).X;
				}
				//y
				if(((PointF)trace.Data[row]).Y > ptMax.Y)
				{
					ptMax.Y = ((PointF)trace.Data[row]).Y;
				}
			}
			return ptMax;			
		}	

		/// <summary>
		/// Mirrors GetTraceMax. An empty trace returns positive infinity on both.
		/// </summary>
		private PointF GetTraceMin(LVGraphicCurve trace)
		{
			PointF ptMin = new PointF(float.PositiveInfinity,float.PositiveInfinity);
			for(int row=0;row<trace.Data.Count;row++)
			{
				//x
				if(((PointF)trace.Data[row]).X < ptMin.X)
				{
					ptMin.X = ((PointF)trace.Data[row]).X;
				}
				//y
				if(((PointF)trace.Data[row]).Y < ptMin.Y)
				{
					ptMin.Y = ((PointF)trace.Data[row]).Y;
				}
			}
			return ptMin;			
		}

		/// <summary>
		/// Picks the extents that drive auto scaling: one trace chosen by the Scale setting, or
		/// the union of all three. In the union case an empty trace keeps its infinities, which
		/// lose every min/max comparison, so only traces holding data count. If all three are empty
		/// the infinities reach UpdateGraph.
		/// </summary>
		private void UpdateAxisLimit()
		{
			PointF ptMax;
			PointF ptMin;
			//get trace selected for limit
			int traceNumber = (int)((LVGraphSettings)LVGraph.GetApp().Module.Settings)[(int)LVGraphSettings.Setting.Scale].Value;
			if(traceNumber == (int)LVGraphSettings.Scale.Trace1)
			{
				ptMax = GetTraceMax(traces[0]);
				ptMin = GetTraceMin(traces[0]);
			}
			else if(traceNumber == (int)LVGraphSettings.Scale.Trace2)
			{
				ptMax = GetTraceMax(traces[1]);
				ptMin = GetTraceMin(traces[1]);
			}
			else if(traceNumber == (int)LVGraphSettings.Scale.Trace3)
			{
				ptMax = GetTraceMax(traces[2]);
				ptMin = GetTraceMin(traces[2]);
			}
			else //all traces
			{
				PointF[] PointFMins = new PointF[3];
				PointF[] PointFMaxs = new PointF[3];
				PointFMaxs[0] = GetTraceMax(traces[0]);
				PointFMins[0] = GetTraceMin(traces[0]);
				PointFMaxs[1] = GetTraceMax(traces[1]);
				PointFMins[1] = GetTraceMin(traces[1]);
				PointFMaxs[2] = GetTraceMax(traces[2]);
				PointFMins[2] = GetTraceMin(traces[2]);
				//init limit
				ptMin = PointFMins[0];
				ptMax = PointFMaxs[0];
				for(int i=1;i<PointFMins.Length;i++)
				{
					if(PointFMins[i].X < ptMin.X)
					{
						ptMin.X = PointFMins[i].X;
					}
					if(PointFMins[i].Y < ptMin.Y)
					{
						ptMin.Y = PointFMins[i].Y;
					}
					if(PointFMaxs[i].X > ptMax.X)
					{
						ptMax.X = PointFMaxs[i].X;
					}
					if(PointFMaxs[i].Y > ptMax.Y)
					{
						ptMax.Y = PointFMaxs[i].Y;
					}
				}
			}
			//update axis limit and spacing			
			UpdateGraph(ptMin, ptMax);
		}

		/// <summary>
		/// Units follow the trace chosen in Scale. Every choice other than Trace1 and Trace2,
		/// including all traces, takes the units of Y axis 3.
		/// </summary>
		private void UpdateUnits()
		{
			//get trace selected for limit
			int traceNumber = (int)((LVGraphSettings)LVGraph.GetApp().Module.Settings)[(int)LVGraphSettings.Setting.Scale].Value;
			int indexY;
			if(traceNumber == (int)LVGraphSettings.Scale.Trace1)
			{
				indexY = indexY1;
			}
			else if(traceNumber == (int)LVGraphSettings.Scale.Trace2)
			{
				indexY = indexY2;
			}
			else 
			{
				indexY = indexY3;	
			}

            //units

            //X 
            if(indexX > 0 && indexX <= unitsList.Count)
			{
                this.graphicHAxis.Units = (string)unitsList[indexX-1];
				this.graphicHLogAxis.Units = (string)unitsList[indexX-1];
			}
			else
			{
				this.graphicHAxis.Units = "";
				this.graphicHLogAxis.Units = "";
			}
			//Y
			if(indexY > 0 && indexY  <= unitsList.Count)
			{
				this.graphicVAxis.Units = (string)unitsList[indexY-1];
				this.graphicVLogAxis.Units = (string)unitsList[indexY-1];
			}
			else
			{
				this.graphicVAxis.Units = "";
				this.graphicVLogAxis.Units = "";
			}
		}

		/// <summary>
		/// Called with true when the XInversion setting is On. The cartesian and
		/// OrLog grids are not inverted here, only the axes and the two grids with a log X.
		/// </summary>
		private void InvertGraphX(bool invert)
		{
			// x
			graphicHAxis.Invert = invert;
			graphicHLogAxis.Invert = invert;
			//grid
			graphicAbLogGrid.InvertX = invert;
			graphicLogGrid.InvertX = invert;
		}

		/// <summary>
		/// Turns extents into axis limits, steps and grid division counts. Auto mode rounds each
		/// extent outward to a multiple of the step; manual mode copies the settings. Afterwards
		/// both linear maxima are pushed up so each range is a whole number of steps, and every
		/// grid takes its division counts from the final axes.
		/// </summary>
		private void UpdateGraph(PointF ptMin, PointF ptMax)
		{
			LVGraphSettings setting = (LVGraphSettings)LVGraph.GetApp().Module.Settings;
			// x
			if(xAxisAuto)
			{
				//min and max axis
				//x
				this.graphicHAxis.Spacing = (int)((ptMax.X - ptMin.X) / SPACING_FACTOR) == 0 ? 1 : (int)((ptMax.X - ptMin.X) / SPACING_FACTOR);
				// The int cast truncates toward zero, which already rounds a negative value up, so
				// only a non-negative maximum adds a step. With step 1, -5.5 gives Max -5, while
				// 5.5 gives 6.
				if(ptMax.X < 0)
				{
					this.graphicHAxis.Max = this.graphicHAxis.Spacing * (int)(ptMax.X / this.graphicHAxis.Spacing);
				}
				else
				{
					this.graphicHAxis.Max = this.graphicHAxis.Spacing * ((int)(ptMax.X / this.graphicHAxis.Spacing) + 1);
				}
				// Truncation also rounds a negative minimum up, so one step is subtracted: -3.5
				// with step 1 gives -3 - 1 = -4. A non-negative minimum is rounded down to a step.
				if(ptMin.X < 0)
				{
					this.graphicHAxis.Min = ((int)(ptMin.X / this.graphicHAxis.Spacing) - 1) * this.graphicHAxis.Spacing;
				}
				else
				{
					this.graphicHAxis.Min = (int)(ptMin.X / this.graphicHAxis.Spacing) * this.graphicHAxis.Spacing;
				}
				// xLog
				this.graphicHLogAxis.Max = (int)Math.Log10((double)ptMax.X) + 1;
				this.graphicHLogAxis.Min = 0;	
			
			}
			else
			{
				//xMax
				this.graphicHAxis.Max = (float)((LVGraphSettings)LVGraph.GetApp().Module.Settings)[(int)LVGraphSettings.Setting.XScaleMax].Value;
				this.graphicHAxis.Min = (float)((LVGraphSettings)LVGraph.GetApp().Module.Settings)[(int)LVGraphSettings.Setting.XScaleMin].Value;
				this.graphicHAxis.Spacing = (float)((LVGraphSettings)LVGraph.GetApp().Module.Settings)[(int)LVGraphSettings.Setting.XInterval].Value;
				// xLog
				this.graphicHLogAxis.Max = (int)Math.Log10((double)this.graphicHAxis.Max) + 1;
				this.graphicHLogAxis.Min = 0;	
			}
			
			//y
			if(yAxisAuto)
			{
				//min and max axis
				//y
				this.graphicVAxis.Spacing = (int)((ptMax.Y - ptMin.Y) / SPACING_FACTOR) == 0 ? 1 : (int)((ptMax.Y - ptMin.Y) / SPACING_FACTOR);
				if(ptMax.Y < 0)
				{
					this.graphicVAxis.Max = this.graphicVAxis.Spacing * (int)(ptMax.Y / this.graphicVAxis.Spacing);
				}
				else
				{
					this.graphicVAxis.Max = this.graphicVAxis.Spacing * ((int)(ptMax.Y / this.graphicVAxis.Spacing) + 1);
				}
				if(ptMin.Y < 0)
				{
					this.graphicVAxis.Min = ((int)(ptMin.Y / this.graphicVAxis.Spacing) - 1) * this.graphicVAxis.Spacing;
				}
				else
				{
					this.graphicVAxis.Min = (int)(ptMin.Y / this.graphicVAxis.Spacing) * this.graphicVAxis.Spacing;
				}
				// yLog
				this.graphicVLogAxis.Max = (int)Math.Log10((double)ptMax.Y) + 1;
				this.graphicVLogAxis.Min = 0;
			}
			else
			{
				//yMax
				this.graphicVAxis.Max = (float)((LVGraphSettings)LVGraph.GetApp().Module.Settings)[(int)LVGraphSettings.Setting.YScaleMax].Value;
				this.graphicVAxis.Min = (float)((LVGraphSettings)LVGraph.GetApp().Module.Settings)[(int)LVGraphSettings.Setting.YScaleMin].Value;
				this.graphicVAxis.Spacing = (float)((LVGraphSettings)LVGraph.GetApp().Module.Settings)[(int)LVGraphSettings.Setting.YInterval].Value;
				// yLog
				this.graphicVLogAxis.Max = (int)Math.Log10((double)this.graphicVAxis.Max) + 1;
				this.graphicVLogAxis.Min = 0;
			}
			//recalculate max
			int nb = (int)Math.Ceiling((double)((graphicVAxis.Max - graphicVAxis.Min) / graphicVAxis.Spacing));
			this.graphicGrid.HorizontalDivisionNb = nb;
			this.graphicVAxis.Max = nb * this.graphicVAxis.Spacing + this.graphicVAxis.Min;
			
			// The horizontal axis gets the same treatment, and its count sets the cartesian grid's
			// vertical lines.
			nb = (int)Math.Ceiling((double)((graphicHAxis.Max - graphicHAxis.Min) / graphicHAxis.Spacing));
			this.graphicGrid.VerticalDivisionNb = nb;
			
			// correction bug 84763: Cannot adjust curves
			this.graphicHAxis.Max = nb * this.graphicHAxis.Spacing + this.graphicHAxis.Min;
			
			// update grid div numb
			//or grid
			this.graphicOrLogGrid.HorizontalDivisionNb = (int)this.graphicVLogAxis.Max;
			this.graphicOrLogGrid.VerticalDivisionNb = (int)((this.graphicHAxis.Max - this.graphicHAxis.Min)/ this.graphicHAxis.Spacing);
			//ab grid
			this.graphicAbLogGrid.HorizontalDivisionNb = (int)((graphicVAxis.Max - graphicVAxis.Min) / graphicVAxis.Spacing);
			this.graphicAbLogGrid.VerticalDivisionNb = (int)this.graphicHLogAxis.Max;
			//log grid
			this.graphicLogGrid.HorizontalDivisionNb = (int)this.graphicVLogAxis.Max;
			this.graphicLogGrid.VerticalDivisionNb = (int)this.graphicHLogAxis.Max;
		}

		/// <summary>
		/// Copies the GraphTitle string setting into the title drawable.
		/// </summary>
		private void UpdateGraphTitle()
		{
			LVGraphSettings setting = (LVGraphSettings)LVGraph.GetApp().Module.Settings;
			this.graphicTitle.Text = ((string)setting[(int)LVGraphSettings.Setting.GraphTitle].Value);
		}

		/// <summary>
		/// The X title goes to both horizontal axes, and the Y title to both vertical ones, so the
		/// title holds after a GraphType switch.
		/// </summary>
		private void UpdateXAxisTitle()
		{
			LVGraphSettings setting = (LVGraphSettings)LVGraph.GetApp().Module.Settings;
			this.graphicHAxis.Text =((string)setting[(int)LVGraphSettings.Setting.XAxisTitle].Value);
			this.graphicHLogAxis.Text =((string)setting[(int)LVGraphSettings.Setting.XAxisTitle].Value);
		}

		private void UpdateYAxisTitle()
		{
			LVGraphSettings setting = (LVGraphSettings)LVGraph.GetApp().Module.Settings;
			this.graphicVAxis.Text = ((string)setting[(int)LVGraphSettings.Setting.YAxisTitle].Value);
			this.graphicVLogAxis.Text =((string)setting[(int)LVGraphSettings.Setting.YAxisTitle].Value);
		}
		#endregion
	}
}
