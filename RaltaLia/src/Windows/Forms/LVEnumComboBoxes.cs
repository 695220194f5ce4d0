using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Enum comboboxes container
    /// </summary>
    [ToolboxBitmapAttribute(typeof(RaltaLia.Windows.Forms.LVEnumComboBoxes), "Resources.LVEnumComboBoxes.bmp")]
    class LVEnumComboBoxes : LVAntiFlickerPanel, ITranslatable
    {
        /// <summary>
        /// The lists are created before InitializeControl because it first clears them through
        /// DestructControl.
        /// </summary>
        public LVEnumComboBoxes()
        {
            mComboBoxes = new ArrayList();
            mSelectedItemsIndex = new ArrayList();

            this.InitializeComponent();

            this.InitializeControl();
        }

        /// <summary>
        /// Gets/sets the number of comboboxes
        /// </summary>
        public int ComboBoxNumber
        {
            get{ return mComboBoxNumber;}

            // Changing the count rebuilds every combobox, so current items and selections are
            // lost.
            set
            {
                this.DestructControl();
                mComboBoxNumber = value;
                this.InitializeControl();
            }
        }

        /// <summary>
        /// Gets/sets if the items should be sorted
        /// </summary>
        public bool Sort
        {
            get {return mSort;}
            set 
            {
                // This applies the setting to existing boxes; boxes built later take mSort in
                // InitializeControl.
                for(int cbCounter = 0; cbCounter < mComboBoxes.Count; cbCounter++)
                ((LVComboBox)mComboBoxes[cbCounter]).Sorted = value;

                mSort = value;
            }
        }

        /// <summary>
        /// Gets/sets if the selection of an item should exclude it from other controls
        /// </summary>
        public bool AutoExcludeSelection
        {
            get { return mAutoExcludeSelection; }
            set { mAutoExcludeSelection = value; }
        }

        /// <summary>
        /// Gets/sets the enum type to encapsulate
        /// </summary>
        [Browsable(false)]
        public System.Type EnumType
        {
            get{ return mEnumType; }

            // Causes the same rebuild as ComboBoxNumber. A type that is null or not an enum gives
            // empty boxes.
            set
            {
                DestructControl();
                mEnumType = value;
                InitializeControl();
            }
        }

        /// <summary>
        /// Returns the combobox at the specified index
        /// </summary>
        /// <param name="aComboBoxIndex">Index of the combobox</param>
        /// <returns>The combobox</returns>
        public LVComboBox GetComboBox(int aComboBoxIndex)
        {
            if((aComboBoxIndex >= 0)&&(aComboBoxIndex < mComboBoxes.Count))
                return (LVComboBox)mComboBoxes[aComboBoxIndex];
            else 
                return null;
        }

        /// <summary>
        /// Return the selected item for the specified combobox
        /// </summary>
        /// <param name="aComboBoxIndex">Index of the combobox</param>
        /// <returns>The slected value</returns>
        public object GetSelectedObject(int aComboBoxIndex)
        {
            // Returns null for an index out of range or for a box with nothing selected.
            if((aComboBoxIndex >= 0)&&(aComboBoxIndex < mComboBoxes.Count)&&
                (((LVComboBox)mComboBoxes[aComboBoxIndex]).SelectedItem != null)) 
                return ((LVTransEnumContent)((LVComboBox)mComboBoxes[aComboBoxIndex]).SelectedItem).Object;
            else
                return null;
        }

        /// <summary>
        /// Selects a value for the specified combobox
        /// </summary>
        /// <param name="aComboBoxIndex">Index of the combobox</param>
        /// <param name="aValue">Value to select</param>
        public void SetSelectedObject(int aComboBoxIndex, object aValue)
        {
            if((aComboBoxIndex >= 0)&&(aComboBoxIndex < mComboBoxes.Count))
            {
                for(int itemCounter = 0; itemCounter < ((LVComboBox)mComboBoxes[aComboBoxIndex]).Items.Count; itemCounter++)
                {
                    // Values are unboxed as int, so the enum's underlying type must be int.
                    // Selecting the first matching item fires SelectedIndexChanged and its
                    // exclusion logic. If nothing matches, the selection stays as it was.
                    if((int)((LVTransEnumContent)((LVComboBox)mComboBoxes[aComboBoxIndex]).Items[itemCounter]).Object == (int)aValue)
                    {
                        ((LVComboBox)mComboBoxes[aComboBoxIndex]).SelectedIndex = itemCounter;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ComboBoxChanged
        /// </summary>
        public event EventHandler ComboBoxChanged;

        /// <summary>
        /// Initialize the control
        /// </summary>
        public void InitializeControl()
        {
            LVTransEnumContent[] lEnumContents = null;
            LVComboBox lComboBox;
		

            this.DestructControl();

            //Initialize enum type
            if((mEnumType != null)&&(mEnumType.IsEnum == true))
            {
                // Enum.GetValues orders by the unsigned magnitude of the values, not by
                // declaration order. The enum indexes used throughout this control are positions
                // in this array.
                mEnumArray = System.Enum.GetValues(mEnumType);
                lEnumContents = new LVTransEnumContent[mEnumArray.Length];
                for(int enumCounter = 0; enumCounter < lEnumContents.Length; enumCounter ++)
                {
                    // The same array of items is passed to every box built below.
                    lEnumContents[enumCounter] = new LVTransEnumContent(mEnumArray.GetValue(enumCounter));
                }
            }

            //Create and add the comboboxes
            for(int cbCounter = 0; cbCounter < mComboBoxNumber; cbCounter++)
            {
                if(lEnumContents == null)
                    lComboBox = new LVComboBox();
                else
                    lComboBox = new LVComboBox(lEnumContents);
                lComboBox.Text = "";
                lComboBox.Name = "ComboBox";
                // Boxes are stacked 24 pixels apart with a 1 pixel margin, so the box at index 2
                // sits at y = 49. The width leaves 1 pixel on each side, and the anchor keeps the
                // box stretched on resize.
                lComboBox.Location = new System.Drawing.Point(1, (24 * (cbCounter) + 1));
                lComboBox.Size = new System.Drawing.Size(Width - 2, 21);
                lComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
                lComboBox.Sorted = this.mSort;
                // Tab order starts at 1 and follows the stacking.
                lComboBox.TabIndex = cbCounter + 1;
                lComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                lComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
                lComboBox.ActivateOnTranslate();

                Controls.Add(lComboBox);
                mComboBoxes.Add(lComboBox);
                // -1 means no value chosen yet. AddItem treats it as out of range, so a box's
                // first selection only excludes.
                mSelectedItemsIndex.Add(-1);
            }
        }

        /// <summary>
        /// Exclude an item
        /// </summary>
        /// <param name="aSenderIndex">Sender index</param>
        /// <param name="aValueIndex">Value to exclude</param>
        public void DeleteItem(int aSenderIndex, int aValueIndex)
        {
            // Removes the value from every box except the sender, comparing values as int.
            if((aValueIndex >= 0)&&(aValueIndex < mEnumArray.Length))
            {
                for(int cbCounter = 0; cbCounter < mComboBoxes.Count; cbCounter++)
                {
                    if(cbCounter != aSenderIndex) 
                        for(int itemCounter = 0; itemCounter < ((LVComboBox)mComboBoxes[cbCounter]).Items.Count; itemCounter++)
                        {
                            if((int)((LVTransEnumContent)((LVComboBox)mComboBoxes[cbCounter]).Items[itemCounter]).Object == (int)mEnumArray.GetValue(aValueIndex))
                            {
                                ((LVTransEnumContent)((LVComboBox)mComboBoxes[cbCounter]).Items[itemCounter]).Dispose();
                                ((LVComboBox)mComboBoxes[cbCounter]).Items.RemoveAt(itemCounter);
                            }
                        }
                }
            }
        }
        /// <summary>
        /// Add an item to the combobox
        /// </summary>
        /// <param name="aSenderIndex">Sender index</param>
        /// <param name="aValueIndex">Value to add</param>
        public void AddItem(int aSenderIndex, int aValueIndex)
        {
            // The selection handler calls this before DeleteItem. Reselecting the same value
            // therefore adds it back and then removes it again, so it stays excluded. With Sort
            // off the value goes to the end of each other box.
            if((aValueIndex >= 0)&&(aValueIndex < mEnumArray.Length))
            {
                LVTransEnumContent[] lEnumContent = new LVTransEnumContent[1];
                lEnumContent[0] = new LVTransEnumContent(mEnumArray.GetValue(aValueIndex));
                for(int cbCounter = 0; cbCounter < mComboBoxes.Count; cbCounter++)
                {
                    if(cbCounter != aSenderIndex) 
                        ((LVComboBox)mComboBoxes[cbCounter]).AddItems(lEnumContent);
                }
            }
        }/// <summary>
        /// Destruct the controls of LVEnumComboBoxes control
        /// </summary>
        public void DestructControl()
        {
            // Child boxes are disposed before the lists are cleared, so a rebuild starts from
            // empty lists.
            for(int cbCounter = 0; cbCounter < mComboBoxes.Count; cbCounter ++)
			    ((LVComboBox)mComboBoxes[cbCounter]).Dispose();

            this.Controls.Clear();
            this.mSelectedItemsIndex.Clear();
            this.mComboBoxes.Clear();
        }

        /// <summary>
        /// Gets the index of the enum value
        /// </summary>
        /// <param name="aValue">Seleted value</param>
        /// <returns>The index in the array of the enum values</returns> 
        protected int GetEnumIndex(object aValue)
        {
            // Returns the first position holding an equal value, so enum members sharing a value
            // map to one index. Returns -1 if none matches.
            for(int i = 0; i < mEnumArray.Length; i++)
                if((int)mEnumArray.GetValue(i) == (int)aValue)
                    return i;

            return -1;
        }

        /// <summary>
        /// Gets the index of the combobox that fired the event 
        /// </summary>
        /// <param name="aComboBox">The combobox</param>
        /// <returns>The index of the combobox</returns>
        protected int GetComboBoxIndex(LVComboBox aComboBox)
        {
            // Matches by reference. Returns -1 for a box that does not belong to this control.
            for(int i = 0; i < mComboBoxes.Count; i++)
                if((LVComboBox)mComboBoxes[i] == aComboBox)
                    return (int)i;

            return -1;
        }

        /// <summary>
        /// SelectedIndexChanged handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Get entering enum index
			int lEnteringValueEnumIndex = GetEnumIndex(((LVTransEnumContent)((LVComboBox)sender).SelectedItem).Object);

            //Get sender combobox index
            int lSenderComboBoxIndex = GetComboBoxIndex((LVComboBox)sender);

            //Get leaving enum index
            int lLeavingValueEnumIndex = (int)mSelectedItemsIndex[lSenderComboBoxIndex];

            //---Exclude and include selected contents
            if(this.mAutoExcludeSelection == true)
            {
                //Add leaving value to other comboboxes
                AddItem(lSenderComboBoxIndex, lLeavingValueEnumIndex);
                //Exclude entering value from other comboboxes
                DeleteItem(lSenderComboBoxIndex, lEnteringValueEnumIndex);
            }

            //Save the new value
            mSelectedItemsIndex[lSenderComboBoxIndex] = lEnteringValueEnumIndex;

            //Send a ComboBoxChanged event
            if(ComboBoxChanged != null)
            {
                // Indexes in the args are positions in the enum value array, not item positions in
                // a box. The old index is -1 on a box's first selection.
                ComboBoxChanged(this, new LVEnumCBChangedEventArgs(
					lLeavingValueEnumIndex,
					lEnteringValueEnumIndex,
					lSenderComboBoxIndex));
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
		
        }
        #endregion

        #region Protected members

		protected System.Type mEnumType;
		protected System.Collections.ArrayList mComboBoxes;
		protected System.Array mEnumArray;
		protected System.Collections.ArrayList mSelectedItemsIndex;
        protected bool mSort;
        protected int mComboBoxNumber = 1;
        protected bool mAutoExcludeSelection = true;

        #endregion

        #region ITranslatable implementation
        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
        }
        #endregion
    }
    /// <summary>
    /// Event args that contains references
    /// to the relevent indexes of the
    /// selection changed handler
    /// </summary>
    class LVEnumCBChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Both item indexes are positions in the enum value array of LVEnumComboBoxes.
        /// </summary>
        private int mOldSelectedItemIndex;
        private int mSelectedItemIndex;
        private int mComboBoxIndex;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aOldSelectedItemIndex">Old selected item index</param>
        /// <param name="aSelectedItemIndex">New selected item index</param>
        /// <param name="aComboBoxIndex">Index of the sender</param>
        public LVEnumCBChangedEventArgs(int aOldSelectedItemIndex, int aSelectedItemIndex, int aComboBoxIndex)
        {
            this.mOldSelectedItemIndex = aOldSelectedItemIndex;
            this.mSelectedItemIndex = aSelectedItemIndex;
            this.mComboBoxIndex = aComboBoxIndex;
        }

        /// <summary>
        /// Gets an sets the old selected item index
        /// </summary>
        public int OldSelectedItemIndex
        {
            get{return mOldSelectedItemIndex;}
            set{mOldSelectedItemIndex = value;}
        }

        /// <summary>
        /// Gets an sets the selected item index
        /// </summary>
        public int SelectedItemIndex
        {
            get{return mSelectedItemIndex;}
            set{mSelectedItemIndex = value;}
        }

        /// <summary>
        /// Gets an sets the index of the combobox
        /// </summary>
        public int ComboBoxIndex
        {
            get{return mComboBoxIndex;}
            set{mComboBoxIndex = value;}
        }
    }

	/// <summary>
	/// Encapsulates and Enum value for LVComboBoxes.
	/// </summary>
	class LVTransEnumContent : LVTranslatableContent
	{
		protected object mObject;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aObject">Object</param>
		public LVTransEnumContent(object aObject) : base (LVDescGetter.GetDesc(aObject))
		{
			mObject = aObject;
            // The base receives the untranslated description. The translated text replaces it when
            // a value is given, and OnTranslate refreshes it the same way.
            if (mObject != null)
                mText = LVDescGetter.GetTranslateDesc(mObject);
           
		}
			
		/// <summary>
		/// Gets the object certainly an enum
		/// </summary>
		public object Object
		{
			get{return mObject;}
		}

		/// <summary>
		/// OnTranslate
		/// </summary>
		/// <param name="paramSender"></param>
		/// <param name="paramEvent"></param>
		public override void OnTranslate(object paramSender, System.EventArgs paramEvent)
		{
			if(mObject != null)
				mText = LVDescGetter.GetTranslateDesc(mObject);
		}
	}
}
