/*
 * Shows one checkbox per document name inside a group box. It keeps two tables keyed by that name:
 * the CheckBox controls and the committed true/false values. Setting Documents rebuilds both
 * tables with every document checked. OK copies the checkbox states into the committed values and
 * raises ValuesChanged, while Cancel or a close request pushes the committed values back onto the
 * checkboxes. A close is cancelled and the form is only hidden, so one instance can be shown again
 * with its choices kept.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Dialog used to select the documents to print.
	/// </summary>
	internal class LVPrintDocSelector : RaltaLia.Windows.Forms.LVForm,ITranslatableContainer
	{
		private RaltaLia.Windows.Forms.LVButton mOkButton;
		private RaltaLia.Windows.Forms.LVButton mCancelButton;
		private RaltaLia.Windows.Forms.LVGroupBox mGroupBox;

		/// <summary>
		/// Occurs when the selected documents change.
		/// </summary>
		public event EventHandler ValuesChanged;

		protected RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		#region private members
		/// <summary>
		/// Document names in display order; AcceptChanges and CancelChanges walk this array, so its
		/// entries must be keys of both tables.
		/// </summary>
		protected string[] mDocuments;
		protected Hashtable mTable;
		protected Hashtable mValuesTable;
		#endregion

		public LVPrintDocSelector()
		{
			// Must run first, since it creates mLanguageProvider and mGroupBox, which the next
			// lines register and fill.
			this.InitializeComponent();
			
			RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			
			mTable = new Hashtable();
			mValuesTable = new Hashtable();
			mDocuments = new string[]{};

			// The list is still empty here, so this only clears the tables and keeps the size set
			// by InitializeComponent.
			BuildControl();
			this.SetLanguage( System.Threading.Thread.CurrentThread.CurrentUICulture.Name );
		}

		#region Property
		#region ITranslatableContainer Members

		public System.Resources.ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

		public void ChangedCheckBoxText(string aID, string aTest)
		{
			((CheckBox)(mTable[aID])).Text = aTest;
		}

		public void ChangedCheckBoxValue(string aID, bool aChecked)
		{
			((CheckBox)(mTable[aID])).Checked = aChecked;
			mValuesTable[aID] = aChecked;

			if(ValuesChanged != null)
				ValuesChanged(this, new System.EventArgs());
		}

		#endregion

		#region Property

		/// <summary>
		/// Get or sets bool value of doc
		/// </summary>
		public bool this[string aDoc]
		{
			get
			{
				// Reads the committed value, not the checkbox; a name missing from the table
				// yields null, and unboxing that to bool throws.
				return (bool)mValuesTable[aDoc];
			}
			set
			{
				// Changes only the committed value and raises no ValuesChanged; the checkbox shows
				// it only after CancelChanges copies values back.
				mValuesTable[aDoc] = value;
			}
		}

		/// <summary>
		/// Get or sets documents.
		/// </summary>
		public string[] Documents
		{
			get
			{
				return mDocuments;
			}
			set
			{
				mDocuments = value;
				BuildControl();
			}
		}
		#endregion

		/// <summary>
		/// Builds controls.
		/// </summary>
		protected void BuildControl()
		{
			// Document names must be unique, since Hashtable.Add throws on a duplicate key. The
			// boxes and values of the documents set before are dropped.
			foreach (Control oldBox in mTable.Values)
				mGroupBox.Controls.Remove(oldBox);
			mTable.Clear();
			mValuesTable.Clear();
			
			// Stays null when there are no documents, so the resize below is skipped.
			CheckBox cb = null;
			
			for(int i=0;i<mDocuments.Length;i++)
			{
				cb = new CheckBox();
				mGroupBox.Controls.Add(cb);
				cb.Location = new System.Drawing.Point(20,24 + i*28); 
				cb.Name = "checkBox" + i.ToString();
				cb.Size = new System.Drawing.Size(332, 24); 
				cb.TabIndex = 0; 
				cb.Text = mDocuments[i];
				cb.Checked = true;

				mTable.Add(mDocuments[i], cb);
				mValuesTable.Add(mDocuments[i], true);
			}
			
			// Grows the form to fit the last box plus 120 pixels for the buttons; with three
			// documents the last box is at 24 + 2 * 28 = 80, giving 80 + 24 + 120 = 224.
			if(cb != null)
				this.Size = new System.Drawing.Size(this.Size.Width, cb.Location.Y + cb.Size.Height + 120);
		}
		#endregion

		/// <summary>
		/// Accepts changes made in dialog.
		/// </summary>
		protected void AcceptChanges()
		{
			for(int i=0;i<mDocuments.Length;i++)
			{
				// Commits whatever is ticked; ValuesChanged fires even if nothing changed.
				mValuesTable[mDocuments[i]] = ((CheckBox)mTable[mDocuments[i]]).Checked;
			}

			if(ValuesChanged != null)
				ValuesChanged(this, new System.EventArgs());
		}

		protected void CancelChanges()
		{
			// Restores each checkbox from its committed value, discarding unconfirmed clicks.
			for(int i=0;i<mDocuments.Length;i++)
			{
				((CheckBox)mTable[mDocuments[i]]).Checked = (bool)mValuesTable[mDocuments[i]];
			}
		}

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
			this.mGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.mOkButton = new RaltaLia.Windows.Forms.LVButton();
			this.mCancelButton = new RaltaLia.Windows.Forms.LVButton();
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			// 
			// mGroupBox
			// 
			this.mGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.mGroupBox.Location = new System.Drawing.Point(16, 16);
			this.mGroupBox.Name = "mGroupBox";
			this.mGroupBox.Size = new System.Drawing.Size(360, 80);
			this.mGroupBox.TabIndex = 0;
			this.mGroupBox.TabStop = false;
			this.mGroupBox.Text = "Documents to print";
			this.mLanguageProvider.SetTranslationID(this.mGroupBox, "LKEY_27");
			// 
			// okButton
			// 
			this.mOkButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.mOkButton.Location = new System.Drawing.Point(216, 112);
			this.mOkButton.Name = "mOkButton";
			this.mOkButton.TabIndex = 1;
			this.mOkButton.Text = "OK";
			this.mLanguageProvider.SetTranslationID(this.mOkButton, "LKEY_24");
			this.mOkButton.Click += new System.EventHandler(this.mOkButton_Click);
			// 
			// cancelButton
			// 
			this.mCancelButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Location = new System.Drawing.Point(304, 112);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.TabIndex = 2;
			this.mCancelButton.Text = "Cancel";
			this.mLanguageProvider.SetTranslationID(this.mCancelButton, "LKEY_25");
			this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
			// 
			// LVPrintDocSelector
			// 
			this.AcceptButton = this.mOkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new System.Drawing.Size(392, 151);
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mOkButton);
			this.Controls.Add(this.mGroupBox);
			this.Name = "LVPrintDocSelector";
			this.mHelpProvider.SetShowHelp(this, true);
			this.Text = "Print Document Selector";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_26");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			CancelChanges();
			// Cancelling the close keeps the form and both tables alive, so a close request acts
			// like the Cancel button.
			e.Cancel = true;
			this.Hide();
		}

		private void mOkButton_Click(object sender, System.EventArgs e)
		{
			AcceptChanges();
			this.Hide();
		}

		private void mCancelButton_Click(object sender, System.EventArgs e)
		{
			CancelChanges();
			this.Hide();
		}
	}
}
