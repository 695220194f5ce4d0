/*
 * Module form with the logo hidden that declares four virtual hooks for table settings and table
 * data. Each hook does nothing here, so a subclass overrides them to fill the ref string and
 * ArrayList arguments it is given.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for InstrumentModuleForm.
	/// </summary>
	public class InstrumentModuleForm  : LVModuleForm
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public InstrumentModuleForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.LogoVisible=false;
		}

		/// <summary>
		/// The default leaves instrument, instrumentName and setting unchanged.
		/// </summary>
		public virtual void GetTableSetting(ref string instrument,ref string instrumentName,ref ArrayList setting) {}
		public virtual void GetTableSettingPart2(ref string instrument,ref string instrumentName,ref ArrayList setting){}
		public virtual void GetTableData(ref ArrayList data){}
		public virtual void GetTableDataPart2(ref ArrayList data){}
		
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

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			// 
			// AutoScaleMode
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "InstrumentModuleForm";
		}
		#endregion
	}
}
