namespace RaltaLia.Instruments.VelleNo
{
    partial class VelleNoGraphicPanel
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.mainContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.layoutContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meterSettingsContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mainContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.AutoSize = true;
            this.tableLayout.ColumnCount = 6;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 3;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.Size = new System.Drawing.Size(690, 345);
            this.tableLayout.TabIndex = 0;
            // 
            // mainContextMenuStrip
            // 
            this.mainContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.layoutContextMenuItem,
            this.meterSettingsContextMenuItem});
            this.mainContextMenuStrip.Name = "contextMenuStrip";
            this.mainContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.mainContextMenuStrip.ShowImageMargin = false;
            this.mainContextMenuStrip.Size = new System.Drawing.Size(155, 48);
            this.mainContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnMainContextMenuItemClick);
            // 
            // layoutContextMenuItem
            // 
            this.layoutContextMenuItem.Name = "layoutContextMenuItem";
            this.layoutContextMenuItem.Size = new System.Drawing.Size(154, 22);
            this.layoutContextMenuItem.Tag = "Context.Layout";
            this.layoutContextMenuItem.Text = "Layout...";
            // 
            // meterSettingsContextMenuItem
            // 
            this.meterSettingsContextMenuItem.Name = "meterSettingsContextMenuItem";
            this.meterSettingsContextMenuItem.Size = new System.Drawing.Size(154, 22);
            this.meterSettingsContextMenuItem.Tag = "Context.MeterSettings";
            this.meterSettingsContextMenuItem.Text = "Meter Settings...";
            // 
            // modeContextMenuStrip
            // 
            this.modeContextMenuStrip.Name = "modeContextMenuStrip";
            this.modeContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.modeContextMenuStrip.ShowImageMargin = false;
            this.modeContextMenuStrip.Size = new System.Drawing.Size(36, 4);
            this.modeContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnModeContextMenuItemClick);
            // 
            // VelleNoGraphicPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(690, 345);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VelleNoGraphicPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnLoad);
            this.mainContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
