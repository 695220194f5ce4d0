/*
 * Shows a dialog in which the user picks one entry from an array of module infos, either from an
 * owner-drawn icon list or, when there is exactly one entry, as a single icon and label. The
 * constructor copies the array, chooses a layout mode from the entry count, fills the list, sets
 * the icon spacing with a Win32 message and resizes the form to the measured list height. OK and
 * double-click store the chosen index in mSelection and hide the form, while cancel, or closing
 * without OK, resets it to -1. SelectedFunctionality then combines mSelection with the stand-alone
 * checkbox, writes the connection mode into the chosen entry and returns it.
 */
using RaltaLia.Windows.Forms;
using static RaltaLia.LVModule;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>
    /// Lets the user select one functionality of a module.
    /// </summary>
    internal class LVFunctSelector : LVForm, ITranslatableContainer
	{
		
        /// <summary>
        /// Form height without the list; the layouts for more than six entries add the list's
        /// measured bottom to it.
        /// </summary>
        private const int FRAME_HEIGHT = 175;
		/// <summary>
		/// Win32 list-view message that sets icon spacing, with the width in the low word and the
		/// height in the high word of the last argument.
		/// </summary>
		private const uint LVM_SETICONSPACING = 0x1035;
		private System.ComponentModel.IContainer components;
		private LVLabel mFunctLbl;
		private ListView mFunctList;
		private ImageList mIconList;
		private LVCheckBox mCheckBox;
		private LVButton mOKBtn;
		private LVButton mCancelBtn;
		/// <summary>
		/// Index into mModuleInfos, where -1 means nothing is chosen.
		/// </summary>
		private int mSelection = -1;
		private LVModule.ModuleInfo[] mModuleInfos;
        private LVLanguagePropertyProvider lvLanguagePropertyProvider1;
		bool mbShouldBeUsedStandaloneFlag;
		private PictureBox mPictureBox;
		private Label mLabel;
		/// <summary>
		/// Set only by OK or double-click, so that OnClosing can tell an accepted choice from a
		/// dismissal.
		/// </summary>
		private bool mOkButton = false;
		private FunctionnalyMode functMode = FunctionnalyMode.Multi;
		
		public LVFunctSelector(LVModule.ModuleInfo[] moduleInfos)
		{
			// Example counts: 1 gives Single, 7 to 9 give MoreThan6, 10 to 12 give MoreThan9, 13
			// or more give MoreThan12, and 0 or 2 to 6 give Multi.
			if(moduleInfos.Length == 1)
				functMode = FunctionnalyMode.Single;
			else if(moduleInfos.Length > 12)
                functMode = FunctionnalyMode.MoreThan12;
			else if(moduleInfos.Length > 9)
                functMode = FunctionnalyMode.MoreThan9;
			else if(moduleInfos.Length > 6)
                functMode = FunctionnalyMode.MoreThan6;
            else
                functMode = FunctionnalyMode.Multi;

			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, lvLanguagePropertyProvider1);

            // Only references are copied, so the ConnectionMode written in SelectedFunctionality
            // lands on the caller's objects.
            mModuleInfos = new ModuleInfo[moduleInfos.Length];
			Array.Copy(moduleInfos,mModuleInfos,moduleInfos.Length);

			// Each list item takes the index of the icon added just before it, so the two
			// collections stay aligned.
			int nImageIndex = 0;
			if(functMode == FunctionnalyMode.Single)
			{
				mSelection = 0;
				mOKBtn.Enabled = true;
				mFunctList.Visible = false;
				mFunctLbl.Visible = false;
				this.Size = new System.Drawing.Size(296, 192);
				mPictureBox.Visible = true;
				mPictureBox.Image = mModuleInfos[0].Icon;
				mLabel.Visible = true;
				mLabel.Text = mModuleInfos[0].Name;
			}
			else
			{
				foreach(LVModule.ModuleInfo moduleInfo in mModuleInfos) {
					mIconList.Images.Add(moduleInfo.Icon);
					mFunctList.Items.Add(new ListViewItem(moduleInfo.Name,nImageIndex++));
				}
				
				mIconList.ImageSize = new System.Drawing.Size(40,40);
				// Must run after the items are added, because it reads the bounds of the first
				// item.
				SetIconSpacing();
				
				// The first sizing gives the anchored list its width, so its items are laid out
				// before GetListViewHeight reads their bounds.
				if(functMode == FunctionnalyMode.MoreThan6)
					this.Size = new System.Drawing.Size(320,FRAME_HEIGHT);
				else if(functMode == FunctionnalyMode.MoreThan9)
	                this.Size = new System.Drawing.Size(403, FRAME_HEIGHT);
	            else if(functMode == FunctionnalyMode.MoreThan12)
	                this.Size = new System.Drawing.Size(403, FRAME_HEIGHT);
				else
					this.Size = new System.Drawing.Size(320, 305);

				// Example: with 8 entries whose last item ends at 130, the form becomes 320 by
				// 305; Multi keeps 320 by 305 whatever the height.
				int nNewListViewHeight = GetListViewHeight();
	            if(functMode == FunctionnalyMode.MoreThan6)
					this.Size = new System.Drawing.Size(320, FRAME_HEIGHT + nNewListViewHeight);
				else if(functMode == FunctionnalyMode.MoreThan9)
	                this.Size = new System.Drawing.Size(403, FRAME_HEIGHT + nNewListViewHeight);
	            else if(functMode == FunctionnalyMode.MoreThan12)
	                this.Size = new System.Drawing.Size(403, FRAME_HEIGHT + nNewListViewHeight);
				else
	                this.Size = new System.Drawing.Size(320, 305);
			}

			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

		/// <summary>
		/// The tallest name, wrapped at the item width (82 if there are no items), sets the row
		/// height. Example: image 40 + text 26 + 5 = 71, sent as 82 | (71 &lt;&lt; 16).
		/// </summary>
		private void SetIconSpacing() {
            Graphics g = Graphics.FromHwnd(mFunctList.Handle);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			SizeF size = new SizeF(82,500);
			if(mFunctList.Items.Count > 0)
				size = new SizeF(mFunctList.Items[0].Bounds.Width,500);

			int nBiggestFontHeight = 0;
			foreach(LVModule.ModuleInfo info in mModuleInfos) {
				SizeF sizeFont = g.MeasureString(info.Name,mFunctList.Font,size,format);
				// The cast truncates, so fractional pixels of the text height are dropped.
				if(sizeFont.Height > nBiggestFontHeight)
					nBiggestFontHeight = (int)sizeFont.Height;
			}
			
			int nBoxWidth = 82;
			if(mFunctList.Items.Count > 0)
				nBoxWidth = mFunctList.Items[0].Bounds.Width;

			int nBoxHeight = mFunctList.LargeImageList.ImageSize.Height + nBiggestFontHeight + 5;

			int Parameters = (nBoxWidth | (nBoxHeight << 16));
			Win32.SendMessage((uint)mFunctList.Handle.ToInt32(),LVM_SETICONSPACING, 0, Parameters);
		}
		
		/// <summary>
		/// Returns the lowest item bottom in list coordinates, or 0 when the list is empty.
		/// </summary>
		private int GetListViewHeight() {
			int nListViewHeight = 0;
			foreach(ListViewItem item in mFunctList.Items) {
				if(item.Bounds.Bottom > nListViewHeight)
					nListViewHeight = item.Bounds.Bottom;
			}
			return nListViewHeight;
		}

        public ResourceManager GetRessMgr() 
        {
            return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }		
		/// <summary>
		/// Every read rewrites the chosen entry's ConnectionMode from the current checkbox state.
		/// </summary>
		public ModuleInfo SelectedFunctionality
		{
			get 
			{
				if(mSelection > -1) {
					if(mCheckBox.Checked == false)
						mModuleInfos[mSelection].ConnectionMode = ModuleConnectionMode.Connect;
					else
						mModuleInfos[mSelection].ConnectionMode = ModuleConnectionMode.StandAlone;

					return mModuleInfos[mSelection];
				}
				// Null after cancel, after closing without OK, or before any choice.
				return null;
			}
		}

		public bool ShouldBeUsedStandalone 
		{
			get 
			{
				return mbShouldBeUsedStandaloneFlag;
			}
		}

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
			this.mFunctLbl = new RaltaLia.Windows.Forms.LVLabel();
			this.mFunctList = new System.Windows.Forms.ListView();
			this.mIconList = new System.Windows.Forms.ImageList(this.components);
			this.mCheckBox = new RaltaLia.Windows.Forms.LVCheckBox();
			this.mOKBtn = new RaltaLia.Windows.Forms.LVButton();
			this.mCancelBtn = new RaltaLia.Windows.Forms.LVButton();
			this.lvLanguagePropertyProvider1 = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.mPictureBox = new System.Windows.Forms.PictureBox();
			this.mLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.mPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// mFunctLbl
			// 
			this.mFunctLbl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.mFunctLbl.Location = new System.Drawing.Point(16, 8);
			this.mFunctLbl.Name = "mFunctLbl";
			this.mFunctLbl.Size = new System.Drawing.Size(320, 16);
			this.mFunctLbl.TabIndex = 0;
			this.mFunctLbl.Text = "Functionality 1";
			this.lvLanguagePropertyProvider1.SetTranslationID(this.mFunctLbl, "LKEY_3");
			// 
			// mFunctList
			// 
			this.mFunctList.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.mFunctList.HideSelection = false;
			this.mFunctList.LargeImageList = this.mIconList;
			this.mFunctList.Location = new System.Drawing.Point(16, 32);
			this.mFunctList.MultiSelect = false;
			this.mFunctList.Name = "mFunctList";
			this.mFunctList.OwnerDraw = true;
			this.mFunctList.Size = new System.Drawing.Size(280, 168);
			this.mFunctList.TabIndex = 1;
			this.mFunctList.UseCompatibleStateImageBehavior = false;
			this.mFunctList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.mFunctList_DrawItem);
			this.mFunctList.SelectedIndexChanged += new System.EventHandler(this.mFunctList_SelectedIndexChanged);
            this.mFunctList.DoubleClick += new EventHandler(OnDoubleClick);
			// 
			// mIconList
			// 
			this.mIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.mIconList.ImageSize = new System.Drawing.Size(16, 16);
			this.mIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mCheckBox
			// 
			this.mCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.mCheckBox.Location = new System.Drawing.Point(16, 208);
			this.mCheckBox.Name = "mCheckBox";
			this.mCheckBox.Size = new System.Drawing.Size(320, 16);
			this.mCheckBox.TabIndex = 2;
			this.mCheckBox.Text = "Work in stand-alone mode 1";
			this.lvLanguagePropertyProvider1.SetTranslationID(this.mCheckBox, "LKEY_4");
			this.mCheckBox.CheckedChanged += new System.EventHandler(this.mCheckBox_CheckedChanged);
			// 
			// mOKBtn
			// 
			this.mOKBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.mOKBtn.Enabled = false;
			this.mOKBtn.Location = new System.Drawing.Point(144, 232);
			this.mOKBtn.Name = "mOKBtn";
			this.mOKBtn.Size = new System.Drawing.Size(75, 23);
			this.mOKBtn.TabIndex = 3;
			this.mOKBtn.Text = "OK 1";
			this.lvLanguagePropertyProvider1.SetTranslationID(this.mOKBtn, "LKEY_5");
			this.mOKBtn.Click += new System.EventHandler(this.OnOkClick);
			// 
			// mCancelBtn
			// 
			this.mCancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.mCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelBtn.Location = new System.Drawing.Point(232, 232);
			this.mCancelBtn.Name = "mCancelBtn";
			this.mCancelBtn.Size = new System.Drawing.Size(75, 23);
			this.mCancelBtn.TabIndex = 4;
			this.mCancelBtn.Text = "Cancel 1";
			this.lvLanguagePropertyProvider1.SetTranslationID(this.mCancelBtn, "LKEY_6");
			this.mCancelBtn.Click += new System.EventHandler(this.OnCancelClick);
			// 
			// mPictureBox
			// 
			this.mPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.mPictureBox.Location = new System.Drawing.Point(136, 40);
			this.mPictureBox.Name = "mPictureBox";
			this.mPictureBox.Size = new System.Drawing.Size(40, 40);
			this.mPictureBox.TabIndex = 5;
			this.mPictureBox.TabStop = false;
			this.mPictureBox.Visible = false;
			// 
			// mLabel
			// 
			this.mLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.mLabel.Location = new System.Drawing.Point(16, 16);
			this.mLabel.Name = "mLabel";
			this.mLabel.Size = new System.Drawing.Size(280, 23);
			this.mLabel.TabIndex = 6;
			this.mLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.mLabel.Visible = false;
			// 
			// LVFunctSelector
			// 
			this.AcceptButton = this.mOKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.mCancelBtn;
			this.ClientSize = new System.Drawing.Size(314, 273);
			this.Controls.Add(this.mCancelBtn);
			this.Controls.Add(this.mOKBtn);
			this.Controls.Add(this.mCheckBox);
			this.Controls.Add(this.mFunctList);
			this.Controls.Add(this.mFunctLbl);
			this.Controls.Add(this.mLabel);
			this.Controls.Add(this.mPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "LVFunctSelector";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Functionality  Selection 1";
			this.TopMost = true;
			this.lvLanguagePropertyProvider1.SetTranslationID(this, "LKEY_7");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.VisibleChanged += new System.EventHandler(OnVisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.mPictureBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Resets the state every time the form is shown, so a reused instance starts with no
		/// choice and the checkbox cleared.
		/// </summary>
		private void OnVisibleChanged(object sender, EventArgs e) 
		{
			if(this.Visible) 
			{
				if(functMode == FunctionnalyMode.Single) 
				{
					mSelection = 0;
					mOKBtn.Enabled = true;
				}
				else
				{
					mSelection = -1;
					mOKBtn.Enabled = false;
				}
				mCheckBox.Checked = false;
				mOkButton = false;
			}
		}
		/// <summary>
		/// Index 0 is safe here because OK is enabled only while an item is selected, or in Single
		/// mode. Hiding instead of closing keeps the instance reusable and skips OnClosing.
		/// </summary>
		private void OnOkClick(object sender, System.EventArgs e)
		{
			mOkButton = true;
			if(functMode == FunctionnalyMode.Single)
				mSelection = 0;
			else
				mSelection = mFunctList.SelectedIndices[0];
			Hide();
		}

		/// <summary>
		/// Close raises OnClosing, which also leaves mSelection at -1.
		/// </summary>
		private void OnCancelClick(object sender, System.EventArgs e)
		{
			mSelection = -1;
			this.Close();
		}

		/// <summary>
		/// Covers the window close box and Close calls: any close without an accepted OK discards
		/// the selection.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!mOkButton)
				mSelection = -1;
		}

		/// <summary>
		/// Only the OK button state follows the list selection; mSelection itself is set on OK or
		/// double-click.
		/// </summary>
		private void mFunctList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(mFunctList.SelectedItems.Count > 0)
				mOKBtn.Enabled = true;
			else {
				mOKBtn.Enabled = false;
				mSelection = -1;
			}
		}

		private void mCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(mCheckBox.Checked)
				mbShouldBeUsedStandaloneFlag = true;
			else
				mbShouldBeUsedStandaloneFlag = false;
		}
		
		/// <summary>
		/// Same path as OK; in list modes a double-click on an item selects it before this runs.
		/// </summary>
		private void OnDoubleClick(object sender, EventArgs e) 
		{
			mOkButton = true;
			if(functMode == FunctionnalyMode.Single)
				mSelection = 0;
			else
				mSelection = mFunctList.SelectedIndices[0];
			Hide();
		}

		/// <summary>
		/// Selected items use the default drawing. Other items get their icon drawn at the item
		/// position and their name centred below it in 8-point text, starting at image height + 2.
		/// </summary>
		private void mFunctList_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			int nOffsetBelowIcon = 2;
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			Font font = new System.Drawing.Font(e.Item.Font.FontFamily,8);
			SizeF size = e.Graphics.MeasureString(e.Item.Text,font,new SizeF(e.Bounds.Width,500),format);

			if(e.Item.Selected) {
				e.DrawDefault = true;
			}
			else
			{
				e.Graphics.DrawImage( e.Item.ImageList.Images[e.Item.ImageIndex] , e.Item.Position);

				e.Graphics.DrawString(e.Item.Text,font,System.Drawing.Brushes.Black,
					new RectangleF(e.Item.Bounds.X,e.Item.Position.Y + e.Item.ImageList.ImageSize.Height + nOffsetBelowIcon,
					e.Item.Bounds.Width,size.Height),format);			
			}
		}
	}

	/// <summary>
	/// Carries an object id, mouse button and mouse event, each readable and replaceable after
	/// construction.
	/// </summary>
	internal class LVInteractionEventArgs : EventArgs
	{

		protected string    mObjectId;
		protected MouseButton   mButton;
		protected MouseEvent    mEvent;

		public LVInteractionEventArgs( string id, MouseButton button, MouseEvent buttonevent )
		{
			mObjectId    = id;
			mButton      = button;
			mEvent       = buttonevent;
		}

		public string ID
		{
			get									{ return mObjectId; }
			set									{ mObjectId = value; }
		}
		public MouseButton Button
		{
			get									{ return mButton; }
			set									{ mButton = value; }
		}
		public MouseEvent Event
		{
			get									{ return mEvent; }
			set									{ mEvent = value; }
		}
	}
}
