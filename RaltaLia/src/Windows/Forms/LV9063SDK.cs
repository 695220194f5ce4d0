/*
 * Windows Forms controls and helpers that update their displayed text when the static
 * LVLanguage.Translate event fires. Controls subscribe in their constructors or on demand, and
 * they unsubscribe in Dispose. For labels and menus, the event's hashtable maps each top-level
 * form to an LVLanguagePropertyProvider that holds each component's translation ID. The ID is then
 * looked up in the nearest ITranslatableContainer's resources, falling back to an inherited
 * manager and then to the event's own manager. List boxes and list views rebuild their text from
 * LVTranslatableContent objects instead, and a combo box lists the cultures whose folders exist
 * under a start-up path.
 */
using System;
using System.IO;
using System.Collections;
using RaltaLia.Localization;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace RaltaLia.Windows.Forms
{
    #region class KnobButtonEventArgs
    /// <summary>
    /// Event data carrying one float value, which handlers can read and replace through Value.
    /// </summary>
    public class KnobButtonEventArgs : EventArgs
    {
        protected float theValue;

        public KnobButtonEventArgs(float Value)
        {
            this.theValue = Value;
        }

        public float Value
        {
            get { return this.theValue; }
            set { this.theValue = value; }
        }
    }

    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class LVLabel
    /// <summary>
    /// Label whose Text is replaced from resources on each Translate event; it stays subscribed
    /// from construction until Dispose.
    /// </summary>
    [ToolboxBitmap(typeof(LVLabel), "Resources.LVLabel.bmp")]
    public class LVLabel : Label, ITranslatable
    {
        public LVLabel() : base()
        {
            // The static event keeps this label referenced until Dispose removes the handler.
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        /// <summary>
        /// Does nothing when there is no top-level control, no provider or an empty ID. Otherwise
        /// the nearest ITranslatableContainer up the parent chain supplies the text. If that text
        /// is empty, or there is no such container, the form's inherited manager is used; with
        /// neither, the event's own ResourceManager is used.
        /// </summary>
        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            LVLanguagePropertyProvider lLVLanguagePropertyProvider = null;
            // The hashtable is keyed by top-level control, so a label not yet placed on a form
            // gets no provider and keeps its current text.
            if (TopLevelControl != null)
                lLVLanguagePropertyProvider = (LVLanguagePropertyProvider)(((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[TopLevelControl]);
            else
                Console.WriteLine("TRADUCTION : Le parent de " + Name + " est null)");
            String lResString = "";
            if (lLVLanguagePropertyProvider != null)
                lResString = lLVLanguagePropertyProvider.GetTranslationID(this);
            if (lResString != "")
            {
                ResourceManager lResMgr = GetRessManager(this);
                ResourceManager lResMgrInherit = GetHeritedRessManager(FindForm());

                if (lResMgr != null || lResMgrInherit != null)
                {
                    if (lResMgr != null)
                    {
                        // The label's own resources come first; the inherited manager is consulted
                        // only when this yields an empty text.
                        Text = lResMgr.GetString(lResString);
                        if ((Text == "") && (lResMgrInherit != null))
                            Text = lResMgrInherit.GetString(lResString);
                    }
                    else if (lResMgrInherit != null)
                        Text = lResMgrInherit.GetString(lResString);
                }
                else
                {
                    // This is the last resort when neither a container nor an inherited manager is
                    // found, and the miss is logged to the console.
                    Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(lResString);
                    Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + Name);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A new delegate for the same instance method compares equal to the one added in the
            // constructor, so this removes that subscription.
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Walks up the Parent links starting at c itself and returns the first
        /// ITranslatableContainer's manager, or null when the top is reached without one.
        /// </summary>
        protected ResourceManager GetRessManager(Control c)
        {
            if (c is ITranslatableContainer)
                return ((ITranslatableContainer)c).GetRessMgr();
            else
            {
                if (c.Parent != null)
                    return GetRessManager(c.Parent);
                else
                    return null;
            }
        }

        /// <summary>
        /// Checks only c itself, not its parents. Callers pass FindForm(), so only a form
        /// implementing ITranslatableHeritedContainer supplies a manager, and a null form yields
        /// null.
        /// </summary>
        protected ResourceManager GetHeritedRessManager(Control c)
        {
            if (c is ITranslatableHeritedContainer)
                return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            return null;
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class LVLanguageComboBox
    /// <summary>
    /// Drop-down list of cultures. Items are LVCultureInfo objects, except after the four-argument
    /// GenerateLanguageFromList, where they are display strings and the cultures sit in mLangues at
    /// the same indexes.
    /// </summary>
    internal class LVLanguageComboBox : ComboBox
    {
        /// <summary>
        /// Parallel to Items only after the display-text overload: entry i is the culture shown by
        /// Items[i].
        /// </summary>
        private ArrayList mLangues;

        public LVLanguageComboBox()
        {
            // DropDownList prevents free typing, so the selection is one of the generated entries
            // or none.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Returns the item itself when it is a culture; otherwise it returns the culture at the
        /// same index in mLangues, which relies on that list having been filled by the display-text
        /// overload.
        /// </summary>
        private LVCultureInfo GetCultureInfoAt(int index)
        {
            if (Items[index] is LVCultureInfo)
                return (LVCultureInfo)Items[index];
            return (LVCultureInfo)mLangues[index];
        }

        /// <summary>
        /// Lists each neutral culture with a non-empty name whose folder exists directly under
        /// aStartUpPath. It selects the first entry, then selects each entry whose two-letter ISO
        /// name occurs in aDefaultLanguage, so the last match wins.
        /// </summary>
        public void GenerateLanguage(String aStartUpPath, String aDefaultLanguage)
        {
            CultureInfo[] lCultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);

            Items.Clear();
            for (int i = 0; i < lCultures.Length; i++)
            {
                // The invariant culture has an empty name; without the name check, the start-up
                // folder itself would match and be listed.
                if (Directory.Exists(aStartUpPath + "\\" + lCultures[i].Name) && (lCultures[i].Name != ""))
                {
                    LVCultureInfo lLVCultureInfo = new LVCultureInfo(lCultures[i]);
                    Items.Add(lLVCultureInfo);
                }
            }
            // On an empty list this does nothing, because 0 is not below Items.Count, so no entry
            // is selected.
            SelectIndex(0);
            for (int i = 0; i < Items.Count; i++)
            {
                // This is a substring test: with entries "en" and "fr" and a default of "fr-CA",
                // "fr" is contained in the default, so the fr entry ends up selected.
                if (aDefaultLanguage.Contains(((LVCultureInfo)Items[i]).CultureInfo.TwoLetterISOLanguageName))
                    SelectIndex(i);
            }
        }

        /// <summary>
        /// Works like GenerateLanguage, but over the caller's cultures, without the empty-name
        /// filter. Folders are looked up by each culture's full Name, so fr-CA needs a folder named
        /// fr-CA.
        /// </summary>
        public void GenerateLanguageFromList(String aStartUpPath, String aDefaultLanguage, CultureInfo[] cultureList)
        {

            Items.Clear();
            for (int i = 0; i < cultureList.Length; i++)
            {
                if (Directory.Exists(aStartUpPath + "\\" + cultureList[i].Name))
                {
                    LVCultureInfo lLVCultureInfo = new LVCultureInfo(cultureList[i]);
                    Items.Add(lLVCultureInfo);
                }
            }
            SelectIndex(0);
            for (int i = 0; i < Items.Count; i++)
            {
                if (aDefaultLanguage.Contains(((LVCultureInfo)Items[i]).CultureInfo.TwoLetterISOLanguageName))
                    SelectIndex(i);
            }
        }

        // This one is used for the FR/ES regions
        public void GenerateLanguageFromList(String aStartUpPath, String aDefaultLanguage, CultureInfo[] cultureList, String[] correspondingText)
        {
            // Shows correspondingText[i] for each kept culture, so correspondingText needs at
            // least as many entries as cultureList. The culture itself goes into a parallel list
            // at the same index.
            Items.Clear();
            ArrayList langues = new ArrayList();
            for (int i = 0; i < cultureList.Length; i++)
            {
                // The folder lookup uses the mapped name, so es-MX is offered when an es folder
                // exists.
                String langForList = GetStandardName(cultureList[i].Name);

                if (Directory.Exists(aStartUpPath + "\\" + langForList))
                {
                    LVCultureInfo lLVCultureInfo = new LVCultureInfo(cultureList[i]);
                    Items.Add(correspondingText[i]);
                    langues.Add(lLVCultureInfo);
                }
            }
            // The list is stored before any selection is made, so a selection at index i can be
            // resolved to its culture through GetCultureInfoAt.
            mLangues = langues;

            SelectIndex(0);
            // Both sides are mapped and then lower-cased, so a default of "fr-CA" becomes "fr" and
            // matches an fr-CA entry. The mapping itself is case-sensitive, so "FR-ca" is not
            // mapped and becomes "fr-ca".
            String defaultLanguage = GetStandardName(aDefaultLanguage).ToLower();
            for (int i = 0; i < Items.Count; i++)
            {
                // CultureInfo.ToString gives the culture name, for example "es-MX", which is
                // mapped to "es" here.
                String itemLanguage = GetStandardName(((LVCultureInfo)langues[i]).CultureInfo.ToString()).ToLower();

                if (defaultLanguage == itemLanguage)
                {
                    SelectIndex(i);
                }
            }

        }

        /// <summary>
        /// Maps exactly "es-MX" to "es" and "fr-CA" to "fr"; any other text, including other
        /// casings of these two, is returned unchanged.
        /// </summary>
        private String GetStandardName(String language)
        {
            String name = language;
            if (language == "es-MX")
            {
                name = "es";
            }
            else if (language == "fr-CA")
            {
                name = "fr";
            }
            return name;
        }

        /// <summary>
        /// Selects the entry whose culture name equals aLanguage exactly, so "fr-CA" does not match
        /// an "fr" entry. Without a match the selection is unchanged, and with duplicate matches
        /// the last one wins.
        /// </summary>
        public void SetLanguage(String aLanguage)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (GetCultureInfoAt(i).CultureInfo.Name == aLanguage)
                    SelectIndex(i);
            }
        }

        protected delegate void SelectIndexHandler(int index);

        /// <summary>
        /// Marshals to the UI thread with Invoke, which blocks the caller until the selection is
        /// set. Indexes at or above Items.Count are ignored.
        /// </summary>
        protected void SelectIndex(int index)
        {
            if (InvokeRequired)
            {
                this.Invoke(new SelectIndexHandler(SelectIndex), new object[] { index });
            }
            else
            {
                if (index < Items.Count)
                    this.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Uses the same exact-name match as the string overload, comparing against aCulture.Name.
        /// </summary>
        public void SetLanguage(CultureInfo aCulture)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (GetCultureInfoAt(i).CultureInfo.Name == aCulture.Name)
                    SelectIndex(i);
            }
        }

        /// <summary>
        /// The culture of the selected entry, also when the items are display texts. It is null
        /// when nothing is selected.
        /// </summary>
        public LVCultureInfo SelectedCultureInfo
        {
            get { return SelectedIndex < 0 ? null : GetCultureInfoAt(SelectedIndex); }
        }

        /// <summary>
        /// Unwraps SelectedCultureInfo into the framework CultureInfo.
        /// </summary>
        public CultureInfo SelectedCulture
        {
            get { return SelectedCultureInfo.CultureInfo; }
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class LVLanguagePropertyProvider
    /// <summary>
    /// Design-time extender that gives each supported component a TranslationID property. Labels
    /// and menus read that property at translation time through the provider registered for their
    /// form.
    /// </summary>
    [ToolboxBitmapAttribute(typeof(LVLanguagePropertyProvider), "Resources.LVLanguagePropertyProvider.bmp")]
    [ProvideProperty("TranslationID", typeof(Component))]
    internal class LVLanguagePropertyProvider : Component, IExtenderProvider
    {
        private const string DEFAULT_TEXT = "";
        /// <summary>
        /// Keyed by component reference, with the IDs as values; a stored null is read back as the
        /// empty default.
        /// </summary>
        private Hashtable mComponentsTable = new Hashtable();

        /// <summary>
        /// Registers itself with the designer container so it is disposed together with the form's
        /// other components.
        /// </summary>
        public LVLanguagePropertyProvider(IContainer paramContainer)
        {
            paramContainer.Add(this);
        }

        public LVLanguagePropertyProvider()
        {
        }

        /// <summary>
        /// The extender pattern treats GetTranslationID and SetTranslationID as one property.
        /// Unknown components get "", which the translation code treats as "leave the text alone".
        /// </summary>
        [Category("Language")]
        [DefaultValue(DEFAULT_TEXT)]
        [Description("The ID in the resources file.")]
        public string GetTranslationID(Object paramObject)
        {
            if (mComponentsTable.ContainsKey(paramObject) && mComponentsTable[paramObject] != null)
                return ((string)mComponentsTable[paramObject]);
            else
                return DEFAULT_TEXT;
        }

        public void SetTranslationID(Object paramObject, String paramString)
        {
            mComponentsTable[paramObject] = paramString;
        }

        /// <summary>
        /// Offers the property only to controls, menu items, toolbar buttons and status bar panels.
        /// </summary>
        bool IExtenderProvider.CanExtend(Object paramTarget)
        {
            return ((paramTarget is System.Windows.Forms.Control) ||
                (paramTarget is System.Windows.Forms.MenuItem) ||
                (paramTarget is ToolBarButton) ||
                (paramTarget is StatusBarPanel));
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class LVListBox
    /// <summary>
    /// List box of LVTranslatableContent items whose displayed text is re-read on each Translate
    /// event, but only after ActivateOnTranslate has subscribed it.
    /// </summary>
    [ToolboxBitmap(typeof(LVListBox), "Resources.LVListBox.bmp")]
    internal class LVListBox : ListBox, ITranslatable
    {
        public LVListBox() : base()
        {
        }

        /// <summary>
        /// Parents are set on the whole content tree before the items are added, so nested contents
        /// already point to this list box.
        /// </summary>
        public LVListBox(LVTranslatableContent[] paramLVTranslatableContent) : base()
        {
            SetParents(paramLVTranslatableContent);
            Items.AddRange(paramLVTranslatableContent);
        }

        public void ActivateOnTranslate()
        {
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        /// <summary>
        /// RefreshItem makes the list box re-read each item's text from the item object, which
        /// picks up the new translation.
        /// </summary>
        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            for (int i = 0; i < Items.Count; i++)
                RefreshItem(i);
        }

        /// <summary>
        /// Unsubscribes, then disposes each LVTranslatableContent item before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i] is LVTranslatableContent)
                    ((LVTranslatableContent)Items[i]).Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recursively sets Parent on every content and on its nested TranslatableContent; a null
        /// or empty child array ends that branch.
        /// </summary>
        protected void SetParents(LVTranslatableContent[] aContents)
        {
            for (int i = 0; i < aContents.Length; i++)
            {
                aContents[i].Parent = this;
                if (aContents[i].TranslatableContent != null && aContents[i].TranslatableContent.Length != 0)
                {
                    SetParents(aContents[i].TranslatableContent);
                }
            }
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class LVListView
    /// <summary>
    /// List view built from LVTranslatableContent. Each row and subitem translates its own text,
    /// while the view itself only refits its columns on Translate and sorts when a header is
    /// clicked.
    /// </summary>
    [ToolboxBitmap(typeof(LVListView), "Resources.LVListView.bmp")]
    internal class LVListView : ListView, ITranslatable
    {
        public LVListView() : base()
        {
            ColumnClick += new ColumnClickEventHandler(OnColumnClick);
        }

        public LVListView(LVTranslatableContent[] paramHeader, LVTranslatableContent[] paramContent) : base()
        {
            CreateColumnHeader(paramHeader);
            CreateListViewContent(paramContent);
            ColumnClick += new ColumnClickEventHandler(OnColumnClick);
        }

        /// <summary>
        /// Columns are indexed by i, so the column collection must start empty for each width to
        /// land on its new header.
        /// </summary>
        public void CreateColumnHeader(LVTranslatableContent[] paramColumnHeader)
        {
            SetParents(paramColumnHeader);
            for (int i = 0; i < paramColumnHeader.Length; i++)
            {
                Columns.Add(new LVColumnHeader(paramColumnHeader[i]));
                Columns[i].Width = -2; // Special width to fit header
            }
        }

        /// <summary>
        /// Each content becomes one row: its own text in the first column, then each entry of
        /// mLVTranslatableContent as a following subitem. A content with two children fills three
        /// columns.
        /// </summary>
        public void CreateListViewContent(LVTranslatableContent[] paramContent)
        {
            SetParents(paramContent);
            for (int i = 0; i < paramContent.Length; i++)
            {
                LVListViewItem lLVListViewItem = new LVListViewItem(paramContent[i]);
                for (int j = 0; j < paramContent[i].mLVTranslatableContent.Length; j++)
                    lLVListViewItem.SubItems.Add(new LVListViewSubItem(paramContent[i].mLVTranslatableContent[j], lLVListViewItem));
                Items.AddRange(new LVListViewItem[] { lLVListViewItem });
            }
            // Subscription happens here rather than in the parameterless constructor, so a view
            // built empty reacts to Translate only after content is added.
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        /// <summary>
        /// Translated headers can change length, so the widths are reset to -2 so they fit again.
        /// </summary>
        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                Columns[i].Width = -2;
                Columns[i].TextAlign = HorizontalAlignment.Center;
            }
        }

        /// <summary>
        /// The sort direction toggles on every click, whatever the column: starting from Ascending,
        /// a click on column 2 sorts column 2 descending. Assigning a new comparer makes the view
        /// re-sort.
        /// </summary>
        private void OnColumnClick(object paramSender, ColumnClickEventArgs paramEvent)
        {
            if (Sorting == SortOrder.Ascending)
                Sorting = SortOrder.Descending;
            else
                Sorting = SortOrder.Ascending;

            ListViewItemSorter = new ListViewItemComparer(paramEvent.Column, Sorting);
        }

        /// <summary>
        /// Removes the Translate handlers of every row and subitem, because the static event would
        /// otherwise keep referencing them after the view is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i] is LVListViewItem)
                {
                    ((LVListViewItem)Items[i]).Dispose();
                    for (int j = 0; j < ((LVListViewItem)Items[i]).SubItems.Count; j++)
                    {
                        if (Items[i] is LVListViewItem)
                        {
                            if (((LVListViewItem)Items[i]).SubItems[j] is LVListViewSubItem)
                                ((LVListViewSubItem)((LVListViewItem)Items[i]).SubItems[j]).Dispose();
                        }
                    }
                }
            }
            base.Dispose(disposing);
        }

        protected void SetParents(LVTranslatableContent[] aContents)
        {
            for (int i = 0; i < aContents.Length; i++)
            {
                aContents[i].Parent = this;
                if (aContents[i].TranslatableContent != null && aContents[i].TranslatableContent.Length != 0)
                {
                    SetParents(aContents[i].TranslatableContent);
                }
            }
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class ListViewItemComparer
    /// <summary>
    /// Orders list view rows by the text of one subitem using culture-sensitive String.Compare, and
    /// negates the result for descending order.
    /// </summary>
    class ListViewItemComparer : IComparer
    {
        private int mColumn;
        private SortOrder mSortOrder;

        public ListViewItemComparer(int paramColumn, SortOrder paramSortOrder)
        {
            mColumn = paramColumn;
            mSortOrder = paramSortOrder;
        }

        public int Compare(object paramX, object paramY)
        {
            int lCompareResult = -1;
            // Both rows need a subitem at mColumn; index 0 is the row's own text.
            lCompareResult = String.Compare(((ListViewItem)paramX).SubItems[mColumn].Text, ((ListViewItem)paramY).SubItems[mColumn].Text);

            // Negating flips the order: "b" against "a" gives 1 ascending and -1 descending.
            if (mSortOrder == SortOrder.Descending)
                lCompareResult *= -1;

            return lCompareResult;
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class LVListViewItem
    /// <summary>
    /// Row whose Text is set from its content's ToString on each Translate event; until the first
    /// event, the text is empty.
    /// </summary>
    internal class LVListViewItem : ListViewItem, ITranslatable
    {
        private LVTranslatableContent mLVTranslatableContent;

        public LVListViewItem(LVTranslatableContent paramLVTranslatableContent) : base()
        {
            mLVTranslatableContent = paramLVTranslatableContent;
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        /// <summary>
        /// Not IDisposable: this only removes the Translate handler, and LVListView.Dispose calls
        /// it for each row.
        /// </summary>
        public void Dispose()
        {
            LVLanguage.Translate -= new EventHandler(OnTranslate);
        }

        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            Text = mLVTranslatableContent.ToString();
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class LVListViewSubItem
    /// <summary>
    /// Subitem whose text starts as the content's mId and becomes the content's ToString on each
    /// Translate event.
    /// </summary>
    internal class LVListViewSubItem : ListViewItem.ListViewSubItem, ITranslatable
    {
        private LVTranslatableContent mLVTranslatableContent;

        public LVListViewSubItem(LVTranslatableContent paramLVTranslatableContent, ListViewItem paramParent) :
            base(paramParent, paramLVTranslatableContent.mId)
        {
            mLVTranslatableContent = paramLVTranslatableContent;
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        /// <summary>
        /// Only removes the Translate handler; LVListView.Dispose calls it for each subitem.
        /// </summary>
        public void Dispose()
        {
            LVLanguage.Translate -= new EventHandler(OnTranslate);
        }

        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            Text = mLVTranslatableContent.ToString();
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region LVMainMenu
    /// <summary>
    /// Main menu whose item texts are replaced from resources on each Translate event. It uses the
    /// same provider lookup and fallback order as LVLabel, keyed by the menu's form.
    /// </summary>
    [ToolboxBitmap(typeof(LVMainMenu), "Resources.LVMainMenu.bmp")]
    internal class LVMainMenu : MainMenu, ITranslatable
    {
        /// <summary>
        /// Matches TranslateMenuItems so the call can be queued on the form's thread.
        /// </summary>
        private delegate void TranslateMenuItemsDelegate(MenuItemCollection paramMenuItemCollection, EventArgs paramEvent);

        public LVMainMenu() : base()
        {
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        public LVMainMenu(MenuItem[] paramMenuItems) : base()
        {
            MenuItems.AddRange(paramMenuItems);
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            //For controls using this function (and hence not necessarily in the owner's thread)
            Form lForm = GetForm();
            // BeginInvoke queues the work and returns at once, so from another thread the texts
            // change later, on the form's thread. Otherwise they change before this method
            // returns.
            if (lForm != null && lForm.InvokeRequired)
            {
                lForm.BeginInvoke(new TranslateMenuItemsDelegate(TranslateMenuItems), new object[] { this.MenuItems, paramEvent });
            }
            else
                TranslateMenuItems(this.MenuItems, paramEvent);
        }

        protected override void Dispose(bool disposing)
        {
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            base.Dispose(disposing);
        }

        protected ResourceManager GetRessManager(Control c)
        {
            if (c is ITranslatableContainer)
                return ((ITranslatableContainer)c).GetRessMgr();
            else
            {
                if (c.Parent != null)
                    return GetRessManager(c.Parent);
                else
                    return null;
            }
        }

        protected ResourceManager GetHeritedRessManager(Control c)
        {
            if (c is ITranslatableHeritedContainer)
                return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            return null;
        }

        /// <summary>
        /// Recurses into each submenu before handling its parent item, skips separators ("-") and
        /// leaves items with an empty ID untouched. Without a form the provider stays null, so
        /// every ID is empty and no resource lookup is attempted.
        /// </summary>
        private void TranslateMenuItems(MenuItemCollection paramMenuItemCollection, EventArgs paramEvent)
        {
            LVLanguagePropertyProvider lLVLanguagePropertyProvider = null;
            if (GetForm() != null)
                lLVLanguagePropertyProvider = (LVLanguagePropertyProvider)(((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[GetForm()]);
            else
                Console.WriteLine("TRADUCTION : Le parent de MenuItem est null)");
            for (int i = 0; i < paramMenuItemCollection.Count; i++)
            {
                if (paramMenuItemCollection[i].IsParent)
                    TranslateMenuItems(paramMenuItemCollection[i].MenuItems, paramEvent);
                if (paramMenuItemCollection[i].Text != "-")
                {
                    String lResString = "";
                    if (lLVLanguagePropertyProvider != null)
                        lResString = lLVLanguagePropertyProvider.GetTranslationID(paramMenuItemCollection[i]);
                    if (lResString != "")
                    {
                        // An InvalidOperationException raised while resolving or assigning this
                        // item's text is swallowed, and the loop continues with the next item.
                        try
                        {
                            // Same order as LVLabel: the container manager reached from the form
                            // comes first, the inherited one is used when that text is empty or no
                            // container exists, and the event's manager is used when neither
                            // exists.
                            ResourceManager lResMgr = GetRessManager(GetForm());
                            ResourceManager lResMgrInherit = GetHeritedRessManager(GetForm());

                            if (lResMgr != null || lResMgrInherit != null)
                            {
                                if (lResMgr != null)
                                {
                                    paramMenuItemCollection[i].Text = lResMgr.GetString(lResString);
                                    if ((paramMenuItemCollection[i].Text == "") && (lResMgrInherit != null))
                                        paramMenuItemCollection[i].Text = lResMgrInherit.GetString(lResString);
                                }
                                else if (lResMgrInherit != null)
                                    paramMenuItemCollection[i].Text = lResMgrInherit.GetString(lResString);
                            }
                            else
                            {
                                paramMenuItemCollection[i].Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(lResString);
                                Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet MenuItem");
                            }
                        }
                        catch (InvalidOperationException)
                        {

                        }
                    }
                }
            }
        }
    }
    #endregion
}

namespace RaltaLia.Windows.Forms
{
    #region class LVModuleMenu
    /// <summary>
    /// Main menu that, once EnableItemEvents is called, re-raises its items' events as its own,
    /// each tagged with the item's ID from IdProvider.
    /// </summary>
    [ToolboxBitmap(typeof(LVModuleMenu), "Resources.LVModuleMenu.bmp")]
    internal class LVModuleMenu : LVMainMenu
    {
        protected LVIdPropertyProvider mIdProvider;

        public LVModuleMenu()
            : base()
        {
        }

        /// <summary>
        /// Must be set before any forwarded event fires, since every forwarder calls GetId on it.
        /// </summary>
        public LVIdPropertyProvider IdProvider
        {
            get { return mIdProvider; }
            set { mIdProvider = value; }
        }

        /// <summary>
        /// Hooks only the items present at the time of the call, including nested ones.
        /// </summary>
        public void EnableItemEvents()
        {
            ConnectToEvents(MenuItems);
        }

        public event EventHandler ItemPopup;
        public event EventHandler ItemClick;
        public event EventHandler ItemSelect;
        public event EventHandler ItemMesure;
        public event EventHandler ItemDraw;
        public event EventHandler ItemDispose;

        /// <summary>
        /// Handlers are attached to parent items and leaves alike, after first recursing into a
        /// parent's children.
        /// </summary>
        protected void ConnectToEvents(MenuItem.MenuItemCollection aItems)
        {
            for (int i = 0; i < aItems.Count; i++)
            {
                if (aItems[i].IsParent)
                    ConnectToEvents(aItems[i].MenuItems);
                aItems[i].Click += new EventHandler(OnItemClick);
                aItems[i].Disposed += new EventHandler(OnItemDisposed);
                aItems[i].DrawItem += new DrawItemEventHandler(OnItemDrawItem);
                aItems[i].MeasureItem += new MeasureItemEventHandler(OnItemMeasureItem);
                aItems[i].Popup += new EventHandler(OnItemPopup);
                aItems[i].Select += new EventHandler(OnItemSelect);
            }
        }

        /// <summary>
        /// Each forwarder does nothing when there are no subscribers. The sender is this menu, and
        /// the event data carries the item and its ID.
        /// </summary>
        protected void OnItemClick(object sender, EventArgs e)
        {
            if (ItemClick != null)
                ItemClick(this, new LVModuleMenuEventArgs(mIdProvider.GetId((MenuItem)sender), (MenuItem)sender));
        }

        protected void OnItemDisposed(object sender, EventArgs e)
        {
            if (ItemDispose != null)
                ItemDispose(this, new LVModuleMenuEventArgs(mIdProvider.GetId((MenuItem)sender), (MenuItem)sender));
        }

        protected void OnItemDrawItem(object sender, DrawItemEventArgs e)
        {
            if (ItemDraw != null)
                ItemDraw(this, new LVModuleMenuDrawEventArgs(mIdProvider.GetId((MenuItem)sender), (MenuItem)sender, e));
        }

        /// <summary>
        /// Subscribers may change ItemHeight and ItemWidth on the wrapper; copying them back makes
        /// the menu item use those sizes.
        /// </summary>
        protected void OnItemMeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (ItemMesure != null)
            {
                LVModuleMenuMesureEventArgs lMesureEventArgs;
                lMesureEventArgs = new LVModuleMenuMesureEventArgs(mIdProvider.GetId((MenuItem)sender), (MenuItem)sender, e);
                ItemMesure(this, lMesureEventArgs);
                e.ItemHeight = lMesureEventArgs.ItemHeight;
                e.ItemWidth = lMesureEventArgs.ItemWidth;
            }
        }

        protected void OnItemPopup(object sender, EventArgs e)
        {
            if (ItemPopup != null)
                ItemPopup(this, new LVModuleMenuEventArgs(mIdProvider.GetId((MenuItem)sender), (MenuItem)sender));
        }

        protected void OnItemSelect(object sender, EventArgs e)
        {
            if (ItemSelect != null)
                ItemSelect(this, new LVModuleMenuEventArgs(mIdProvider.GetId((MenuItem)sender), (MenuItem)sender));
        }
    }
    #endregion

    #region class LVModuleMenuMesureEventArgs
    /// <summary>
    /// Measure data with the item and its ID added. Width is copied separately because the base
    /// constructor only takes the graphics, index and height.
    /// </summary>
    internal class LVModuleMenuMesureEventArgs : MeasureItemEventArgs
    {
        protected string msId;
        protected MenuItem mItem;

        public LVModuleMenuMesureEventArgs(string asId, MenuItem aItem, MeasureItemEventArgs aEventArgs)
            : base(aEventArgs.Graphics, aEventArgs.Index, aEventArgs.ItemHeight)
        {
            this.msId = asId;
            this.mItem = aItem;
            this.ItemWidth = aEventArgs.ItemWidth;
        }

        public string Id
        {
            get { return msId; }
            set { msId = value; }
        }

        public MenuItem Item
        {
            get { return mItem; }
            set { mItem = value; }
        }
    }
    #endregion

    #region class LVModuleMenuDrawEventArgs
    /// <summary>
    /// Draw data that copies every drawing parameter of the original and adds the item and its ID.
    /// </summary>
    internal class LVModuleMenuDrawEventArgs : DrawItemEventArgs
    {
        protected string msId;
        protected MenuItem mItem;

        public LVModuleMenuDrawEventArgs(string asId, MenuItem aItem, DrawItemEventArgs aEventArgs)
            : base(aEventArgs.Graphics, aEventArgs.Font, aEventArgs.Bounds, aEventArgs.Index, aEventArgs.State, aEventArgs.ForeColor, aEventArgs.BackColor)
        {
            msId = asId;
            mItem = aItem;
        }

        public string Id
        {
            get { return msId; }
            set { msId = value; }
        }

        public MenuItem Item
        {
            get { return mItem; }
            set { mItem = value; }
        }
    }
    #endregion

    #region LVModuleMenuEventArgs
    /// <summary>
    /// Plain event data giving the item and its ID to ItemPopup, ItemClick, ItemSelect and
    /// ItemDispose subscribers.
    /// </summary>
    internal class LVModuleMenuEventArgs : EventArgs
    {
        protected string msId;
        protected MenuItem mItem;

        public LVModuleMenuEventArgs(string asId, MenuItem aItem)
        {
            msId = asId;
            mItem = aItem;
        }

        public string Id
        {
            get { return msId; }
            set { msId = value; }
        }

        public MenuItem Item
        {
            get { return mItem; }
            set { mItem = value; }
        }
    }
    #endregion
}
