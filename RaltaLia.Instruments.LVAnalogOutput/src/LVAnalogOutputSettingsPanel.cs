namespace RaltaLia.Instruments.LVAnalogOutput
{
	using System;
	using RaltaLia;
	using WeifenLuo.WinFormsUI.Docking;
	using System.Reflection;
	/// <summary>
	/// Summary description for LVAnalogOutputSettingsPanel.
	/// </summary>
	public class LVAnalogOutputSettingsPanel : DockContent
	{
		#region Instances
		/// <summary>
		/// The index of the analog output
		/// </summary>
		private int analogOutputIndex;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// A PropertyGrid to show the analog output properties.
		/// </summary>
		private RaltaLia.Windows.Forms.LVPropertyGrid propertyGrid;


		protected string strRes = "";
		protected string strKey = "";
		private RaltaLia.PropertyBag selectedBag = new RaltaLia.PropertyBag();

#endregion
		/// <summary>
		/// Chains to the index constructor first, so the grid and the wheel handlers exist before
		/// the title is set from the given resource assembly.
		/// </summary>
		public LVAnalogOutputSettingsPanel(Assembly assmbly, string ressources, string key, int index) : this(index)
		{
			strRes = ressources;
			strKey = key;
			// An empty resource name or key leaves the designer title in place; the same rule is
			// kept in Translate.
			if (strRes !="" && strKey != "")
			{
				this.Text = RaltaLia.Settings.Setting.GetText(assmbly, strRes, strKey);
			}
		}
		#region Class public methods

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="index">The index of the analog output.</param>
		public LVAnalogOutputSettingsPanel(int index)
		{
			// save analog Output index
			analogOutputIndex = index;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The wheel is hooked on both the panel and the grid, so the step works whichever of
			// the two gets the wheel message.
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
			this.propertyGrid.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
		}

		/// <summary>
		/// Init the property grid
		/// </summary>
		/// <param name="setting">The setting to affect to the property grid</param>
		public void InitGrid(RaltaLia.Settings.Setting setting) 
		{
			// Add our handler to the refresh notification of the setting object 
			setting.RefreshNotification += new EventHandler(this.OnRefreshNotification);
			// Translate the settings
			setting.Translate();
			// Assign the settings to the property grid
			this.propertyGrid.SelectedObject = setting;
			// Refresh the property grid
			this.RefreshGrid();
		}

		/// <summary>
		/// Event called when the language of the application has changed.
		/// </summary>
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			// The base handler runs first, then the title and the grid settings are translated,
			// and the command name is updated last.
			base.OnTranslate(paramSender, paramEvent);
			this.Translate();
			// Update command button name
			this.Settings.UpdateCommandName();
		}

		/// <summary>
		/// Translate all words in the current language
		/// </summary>
		public void Translate()
		{
			// Translate the panel title
			if (strRes !="" && strKey != "")
			{
				// Here the title is looked up in this panel's own assembly, not in the one given
				// to the constructor.
				this.Text = RaltaLia.Settings.Setting.GetText(GetType().Assembly, strRes, strKey);
			}
			// If the settings are affected to the property grid
			if(this.propertyGrid.SelectedObject is RaltaLia.Settings.Setting)
				// Translate the property grid settings
				((RaltaLia.Settings.Setting)this.propertyGrid.SelectedObject).Translate();
		}
		/// <summary>
		/// Refresh the display of the property grid.
		/// </summary>
		public void RefreshGrid()
		{
			// The refresh goes through the thread-safe helper, because refresh notifications from
			// the settings may come from a worker thread.
			RaltaLia.Windows.Forms.LVThreadSafe.Refresh(this.propertyGrid);
		}

		/// <summary>
		/// Retreive the settings of the analog output
		/// </summary>
		public LVAnalogOutputSettings Settings
		{
			get
			{
				// The cast throws if the main form is of another type; only a null main form gives
				// a null result.
				LVAnalogOutputModuleForm frm = (LVAnalogOutputModuleForm)LVAnalogOutput.GetApp(this.analogOutputIndex).MainForm;
				if (frm != null)
				{
					return frm.SettingsAnalogOutput;
				}
				return null;
			}
		}
	
		/// <summary>
		/// Sets or returns the location of the splitter bar, relative to the control's left, 
		/// top, right, or bottom edges.
		/// </summary>
		public int Splitter
		{
			get
			{
				return this.propertyGrid.GetSplitterPos();
			}
			set
			{
				this.propertyGrid.SetSplitterTo(value);
			}
		}

		#endregion
		#region Events handling

		/// <summary>
		/// Event called when the close button is pressed, 
		/// if user try to close this form, then form is hidden
		/// </summary>
		private void OnClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Hiding and cancelling keeps the panel and its grid alive, so it can be shown again
			// with its settings and splitter position.
			this.Hide();
			e.Cancel = true;
		}

		private void OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int wheelclicks = 0;
			int X = 0;
			int Y = 0;
			bool isCtrlWheel = false;

			// Wheel messages can still come in while the panel is being torn down, so a disposed
			// panel is ignored.
			if (!this.IsDisposed)
			{
				if(this.propertyGrid.SelectedObject == null)
					return;
				// Category rows have no property descriptor, so only real property rows are
				// stepped.
				if (this.propertyGrid.SelectedGridItem.PropertyDescriptor != null && typeof(RaltaLia.Settings.Setting).IsInstanceOfType(this.propertyGrid.SelectedObject))
				{
					RaltaLia.Settings.SettingModifier modifier = ((RaltaLia.Settings.Setting)this.propertyGrid.SelectedObject)[this.propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
					// Only properties whose converter has an interface named IStepConverter react
					// to the wheel; others are left as they are.
					if(modifier.TypeConverter.GetInterface("IStepConverter") != null)

					{
						// One notch is 120 units of delta, and the division truncates toward zero:
						// a delta of 240 gives 2 clicks, -120 gives -1, and a partial delta of 60
						// gives 0.
						wheelclicks = (int)(e.Delta/120f);

						X = e.X;
						Y = e.Y;

						if (!modifier.ReadOnly)
						{
							// This is true only when Control is the sole modifier held; Ctrl+Shift
							// gives false.
							isCtrlWheel = (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control);

							((RaltaLia.Settings.IStepConverter)modifier.Converter).MouseWheel(wheelclicks, X, Y, isCtrlWheel, modifier);
							// The grid is redrawn at once, so the stepped value shows without
							// waiting for a refresh notification.
							this.RefreshGrid();
						}
					}
				}
			}
		}

		/// <summary>
		/// Event called when a parameter setting change
		/// </summary>
		private void OnRefreshNotification(object sender, EventArgs e)
		{
			this.RefreshGrid();
		}

		#endregion
		#region Methods created by designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class is disposed last, after the designer components.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.propertyGrid = new RaltaLia.Windows.Forms.LVPropertyGrid();
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
			this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.propertyGrid.Location = new System.Drawing.Point(1, 1);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.propertyGrid.Size = new System.Drawing.Size(317, 297);
			this.propertyGrid.TabIndex = 0;
			this.propertyGrid.ToolbarVisible = false;
			this.propertyGrid.HelpVisible = false;


			// 
			// LVAnalogOutputSettingsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(319, 299);
			this.Controls.Add(this.propertyGrid);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVAnalogOutputSettingsPanel";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
