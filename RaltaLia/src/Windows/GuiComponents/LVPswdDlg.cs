/*
 * Asks for a password, encrypts the entry with LVXmlFileSettings.EncryptValue and compares it with
 * the encrypted value given to the constructor. A wrong entry shows an error and leaves the dialog
 * open; the third wrong one sets DialogResult to Abort and closes it. When the dialog closes
 * without a valid password, the owner form is closed or, with no owner, the current process is
 * killed. The two-argument ShowDialog opens the owner form modally only after success. CheckAppCD
 * separately looks for a CD-ROM volume whose label starts with a given key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using RaltaLia.Windows.Forms;
using RaltaLia.Localization;


namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Password protection dialog.
	/// </summary>
	internal class LVPswdDlg : RaltaLia.Windows.Forms.LVForm, ITranslatableContainer
	{

		IWin32Window mOwnerDialog;
		private string encryptedSettingsPassword;
		private bool isClosing;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Number of the current try, starting at 1; CheckPassword ends the dialog when a third try
		/// fails.
		/// </summary>
		private int mAttempts;
		private RaltaLia.Windows.Forms.LVLabel mPswdLbl;
		private RaltaLia.Windows.Forms.LVTextBox mPswdTb;
		private RaltaLia.Windows.Forms.LVButton mPswdBtn;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
		private bool mPswdValid;
		protected string cdKey = "";

		public LVPswdDlg( string cdKey, string encryptedSettingsPassword )
		{
			this.cdKey = cdKey;

			mOwnerDialog = null;
			mAttempts = 1;
			this.encryptedSettingsPassword = encryptedSettingsPassword;
			
			InitializeComponent();
			
			RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			
			this.mPswdValid = false;
			this.SetLanguage( System.Threading.Thread.CurrentThread.CurrentUICulture.Name );
		}

		public System.Resources.ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}
		#region Property
		public bool PasswordValid
		{
			get
			{
				return this.mPswdValid;
			}
		}
		#endregion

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
			this.components = new System.ComponentModel.Container();
			this.mPswdLbl = new RaltaLia.Windows.Forms.LVLabel();
			this.mPswdTb = new RaltaLia.Windows.Forms.LVTextBox();
			this.mPswdBtn = new RaltaLia.Windows.Forms.LVButton();
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			// 
			// lblPswd
			// 
			this.mPswdLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mPswdLbl.Location = new System.Drawing.Point(16, 16);
			this.mPswdLbl.Name = "mPswdLbl";
			this.mPswdLbl.Size = new System.Drawing.Size(288, 32);
			this.mPswdLbl.TabIndex = 0; 
			this.mPswdLbl.Text = "Please enter your password";
			this.mLanguageProvider.SetTranslationID(this.mPswdLbl, "LKEY_12");
			// 
			// textBox1
			// 
			this.mPswdTb.Location = new System.Drawing.Point(16, 56);
			this.mPswdTb.Name = "mPswdTb";
			this.mPswdTb.PasswordChar = '*';
			this.mPswdTb.Size = new System.Drawing.Size(280, 20);
			this.mPswdTb.TabIndex = 1; 
			// 
			// pswdBtn
			// 
			this.mPswdBtn.Location = new System.Drawing.Point(224, 88);
			this.mPswdBtn.Name = "mPswdBtn";
			this.mPswdBtn.Size = new System.Drawing.Size(75, 23);
			this.mPswdBtn.TabIndex = 2;
			this.mPswdBtn.Text = "OK";
			this.mLanguageProvider.SetTranslationID(this.mPswdBtn, "LKEY_14");
			this.mPswdBtn.Click += new System.EventHandler(this.mPswdBtn_Click);
			// 
			// LVPswdDlg
			// 
			this.AcceptButton = this.mPswdBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(314, 121);
			this.Controls.Add(this.mPswdBtn);
			this.Controls.Add(this.mPswdTb);
			this.Controls.Add(this.mPswdLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVPswdDlg";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Password Protection";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_11");
			this.Closed += new System.EventHandler(this.LVPswdDlg_Closed);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public static bool CheckAppCD( string cdKey ) 
		{
			foreach( string drive in Directory.GetLogicalDrives() 	) 
			{
				try 
				{
					Uri	volumeUri						= new Uri(drive);
					
					// The AbsolutePath of a drive Uri begins with its letter, so drives A and B
					// are skipped.
					if (volumeUri.AbsolutePath.Substring(0,1) != "A" && volumeUri.AbsolutePath.Substring(0,1) != "B") 
					{
						Alletec.SysInfo.VolumeInfo	volume = new Alletec.SysInfo.VolumeInfo( volumeUri );

						if(	volume.VolumeType == Alletec.SysInfo.VolumeTypes.CDROM && 
							volume.Label.StartsWith( cdKey ) ) 
						{
							return true;
						}
					}
				}
				catch 
				{
					// An exception on any one drive ends the scan with false, so the remaining
					// drives are not checked.
					return false;
				}
			}
			return false;
		}

		private bool ValidatePassword( string source )
		{
			string dest = LVXmlFileSettings.EncryptValue( source );
			// CompareTo gives 0 only when both encrypted strings are equal; a null stored value
			// throws here, and the click handler reports it.
			return encryptedSettingsPassword.CompareTo( dest ) == 0;
		}

		private void mPswdBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				mPswdValid = this.ValidatePassword( this.mPswdTb.Text );
			}
			catch( Exception ex )
			{
				// Returning before the text is cleared and before CheckPassword runs means this
				// failure does not use up a try.
				MessageBox.Show( ex.Message );
				this.mPswdValid =  false;
				return;
			}
			this.mPswdTb.Text = "";
			this.CheckPassword();
		}

		private void LVPswdDlg_Closed(object sender, System.EventArgs e)
		{
			if(!this.mPswdValid)
			{
				if(this.Owner != null )
				{
					if( !this.Owner.Disposing && !this.isClosing ) // Prevent other form disposing during 'Owner.Close()'
					{
						this.isClosing = true; // Prevent other form disposing during 'Owner.Close()'

						Owner.Close();
					}
				}
				else
				{
					// Without an owner there is no form to close, so a failed or abandoned
					// password entry ends the whole process.
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
			}
		}

		public void CheckPassword()
		{
			if( !this.PasswordValid )
			{
				string message;
				string caption;

				// mAttempts goes 1 → 2 → 3 on the first two failures, so the third failure lands
				// here.
				if(this.mAttempts == 3)
				{
					message = LVLanguage.GetText("LKEY_19", System.Reflection.Assembly.GetExecutingAssembly());
					caption = LVLanguage.GetText("LKEY_20", System.Reflection.Assembly.GetExecutingAssembly());
					MessageBox.Show( this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error ); 
					// mPswdValid stays false, so the Closed handler then closes the owner or kills
					// the process.
					this.DialogResult = DialogResult.Abort;
					this.Close();
				}
				else
				{
					message = LVLanguage.GetText("LKEY_21", System.Reflection.Assembly.GetExecutingAssembly());
					caption = LVLanguage.GetText("LKEY_22", System.Reflection.Assembly.GetExecutingAssembly());
					MessageBox.Show( this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error ); 
					this.mAttempts ++;
					this.Show();
				}
			}
			else
			{
				this.mAttempts ++;
				this.DialogResult = DialogResult.OK;
				this.Close();
				// Only when no owner dialog was passed; otherwise the two-argument ShowDialog
				// reopens the owner modally itself.
				if(Owner != null && this.mOwnerDialog == null)
					Owner.Show();
			}
		}

		public void ShowDialog(IWin32Window owner, IWin32Window ownerDialog)
		{
			// Set before showing, since CheckPassword reads it to decide whether to show the owner
			// itself.
			mOwnerDialog = ownerDialog;
			this.ShowDialog(owner);
			// The owner must be a Form for this cast; after a valid password it is shown modally
			// over ownerDialog.
			if(this.mPswdValid)
				((Form)owner).ShowDialog(mOwnerDialog);
		}
	}
}
