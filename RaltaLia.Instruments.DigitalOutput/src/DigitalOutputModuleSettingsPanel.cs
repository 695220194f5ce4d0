/*
 * Shows a settings object in a docked property grid and keeps it in sync. InitGrid binds a
 * Setting: it subscribes to the setting's refresh notification, translates the setting and selects
 * it in the grid. Translation requests update both the panel title and the bound setting. A mouse
 * wheel turn over the panel or grid steps the selected value through its converter. Closing only
 * hides the panel, so the same instance and its subscriptions stay alive and it can be shown
 * again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.DigitalOutputModule
{
	public class DigitalOutputModuleSettingsPanel : DockContent
  {
    #region propriétés

    /// <summary>
    /// Resource name and key for the panel title; the title lookup is skipped whenever either one
    /// is empty.
    /// </summary>
    protected string			strRes = "";
		protected string			strKey = "";

    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private RaltaLia.PropertyBag selectedBag=new RaltaLia.PropertyBag();
    private RaltaLia.Windows.Forms.LVPropertyGrid propertyGrid;

    /// <summary>
    /// Chains to the parameterless constructor first, so the grid exists before the title is set.
    /// </summary>
    public DigitalOutputModuleSettingsPanel(Assembly assmbly,string ressources,string key):this()
		{
      strRes=ressources;
			strKey=key;
			if(strRes!="" && strKey!="")
			{
				this.Text=RaltaLia.Settings.Setting.GetText(assmbly,strRes,strKey);
			}
    }

    public DigitalOutputModuleSettingsPanel()
		{
			//
			// Required for Windows Form Designer support
			//
      InitializeComponent();
      
      //mouse wheel
      this.MouseWheel+=new MouseEventHandler(OnMouseWheel);
      // Both the panel and the grid send their wheel events to the same handler, so the wheel
      // works whichever of the two raised the event.
      this.propertyGrid.MouseWheel+=new MouseEventHandler(OnMouseWheel);
     

		}

    #region méthodes
    public void InitGrid(RaltaLia.Settings.Setting setting)
    {
      //on s'inscrit auprès du setting pour savoir lorsqu'il faut
      //rafraichir le grid pour ressyncho avec l'objet de stockage 
      setting.RefreshNotification += new EventHandler(OnRefreshNotification);
      setting.Translate();
      this.propertyGrid.SelectedObject=setting;
      this.RefreshGrid();
    }

    public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			base.OnTranslate(paramSender,paramEvent);
			Translate();
    }
    
    public void Translate()
    {
      if(strRes!="" && strKey!="")
      {
        // Looks up the title in the assembly of the runtime type, which may differ from the
        // assembly passed to the constructor.
        this.Text=RaltaLia.Settings.Setting.GetText(this.GetType().Assembly,strRes,strKey);
      }
      if(this.propertyGrid.SelectedObject is RaltaLia.Settings.Setting) 
      {
        ((RaltaLia.Settings.Setting)this.propertyGrid.SelectedObject).Translate();
      }
    }

    public void RefreshGrid()
    {
      // Shared refresh path for InitGrid, the wheel handler and refresh notifications.
      LVThreadSafe.Refresh(this.propertyGrid);
    }

    #endregion

    #region accesseurs
		public DigitalOutputModuleSettings Settings
		{
			get
			{
        DigitalOutputModuleForm ilForm;
        // A main form of another type makes this direct cast throw, while a null main form gives a
        // null result.
        ilForm=(DigitalOutputModuleForm)DigitalOutputModule.GetApp().MainForm;
        
        if(ilForm!=null)
        {
          return ilForm.SettingsDigitalOutputModule;
        }
        else
        {
          return null;
        }
      }
    }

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

    #region Evènements

    private void OnClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			this.Hide();
			// Cancelling the close keeps the panel from being disposed.
			e.Cancel=true;
    }
    private void OnMouseWheel(object sender, MouseEventArgs e)
    {
      int Delta=0;
      int X=0;
      int Y=0;
      bool ctrlKey=false;
      //on est attentif qu'il y ait une propriété selectionnée
      if(!this.IsDisposed)
      {

        if (this.propertyGrid.SelectedObject==null)
        {
          return;
        }

        if(
            (this.propertyGrid.SelectedGridItem.PropertyDescriptor!=null) &&
            (this.propertyGrid.SelectedObject is RaltaLia.Settings.Setting) 
          )
        {
          // The setting is indexed by the selected property's name to reach its modifier.
          SettingModifier modif = (SettingModifier)((Setting)this.propertyGrid.SelectedObject)[this.propertyGrid.SelectedGridItem.PropertyDescriptor.Name];

          // Only converters that implement IStepConverter react to the wheel; other properties
          // ignore it.
          if(modif.TypeConverter.GetInterface("IStepConverter")!=null)
          {
            // Converts wheel units to notches, truncating toward zero: 240 gives 2, -120 gives -1,
            // and 60 gives 0.
            Delta=(int)((float)e.Delta/120.0);
            X=e.X;
            Y=e.Y;
						if(!modif.ReadOnly )
						{
            //est ce bien un conrol,alt
            ctrlKey=(ModifierKeys==Keys.Control);
            ((IStepConverter)modif.Converter).MouseWheel(Delta,X,Y,ctrlKey,modif );
            this.RefreshGrid();
						}
          }
        }
      }
      
    }
    private void OnRefreshNotification(object sender,EventArgs e)
    {
      this.RefreshGrid();
    }
    #endregion

    #region méthodes privées

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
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
      this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.propertyGrid.Location = new System.Drawing.Point(1, 1);
      this.propertyGrid.Name = "propertyGrid";
      this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.propertyGrid.Size = new System.Drawing.Size(317, 297);
      this.propertyGrid.TabIndex = 0;
      this.propertyGrid.ToolbarVisible = false;
      this.propertyGrid.HelpVisible=false;
      // 
      // DigitalOutputModuleSettingsPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(319, 299);
      this.Controls.Add(this.propertyGrid);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DigitalOutputModuleSettingsPanel";
      this.mHelpProvider.SetShowHelp(this, true);
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
