/*
 * Wraps an LVEnumComboBoxes control holding one drop-down-list combo box so an enum value can be
 * chosen, read and set, re-raising its changes as SelectedIndexChanged.
 */
using RaltaLia.Windows.Forms;
using System;

namespace RaltaLia.Windows.GuiComponents
{
internal class LVEnumComboBoxItem : LVStaticItem
{
    /// <summary>
    /// Fixes the control at a single combo box, index 0, which every member below works on.
    /// </summary>
    public LVEnumComboBoxItem(System.Windows.Forms.Form paramParentForm)
    {
        mControl = new LVEnumComboBoxes();
        System.Drawing.Font ControlFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World); ;
        mControl.Font = ControlFont;
        mControl.Text = "";
        mControl.BackColor = System.Drawing.Color.White;
        ((LVEnumComboBoxes)mControl).ComboBoxNumber = 1;
        LVComboBox Cb = ((LVEnumComboBoxes)mControl).GetComboBox(0);
        if (Cb != null)
            Cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        mControl.Enabled = true;
        ((LVEnumComboBoxes)mControl).ComboBoxChanged += new EventHandler(ComboBoxChanged);

        mParentForm = paramParentForm;
    }

    /// <summary>
    /// Builds no control here, so EnumType and the selection members rely on mControl being set
    /// elsewhere.
    /// </summary>
    public LVEnumComboBoxItem()
        : base()
    {
    }

    public Type EnumType
    {
        get
        {
            return ((LVEnumComboBoxes)mControl).EnumType;
        }
        set
        {
            ((LVEnumComboBoxes)mControl).EnumType = value;
        }
    }

    public event EventHandler SelectedIndexChanged;

    /// <summary>
    /// Returns null when combo box 0 is absent; SetSelectedObject then does nothing.
    /// </summary>
    public object GetSelectedObject()
    {
        if (((LVEnumComboBoxes)mControl).GetComboBox(0) != null)
            return ((LVEnumComboBoxes)mControl).GetSelectedObject(0);
        else return null;
    }
    
    public void SetSelectedObject(object aValue)
    {
        if (((LVEnumComboBoxes)mControl).GetComboBox(0) != null)
            ((LVEnumComboBoxes)mControl).SetSelectedObject(0, aValue);
    }

    /// <summary>
    /// Forwards only changes to combo box 0, with this item as sender; the cast expects
    /// LVEnumCBChangedEventArgs.
    /// </summary>
    private void ComboBoxChanged(Object sender, EventArgs e)
    {
        if ((((LVEnumCBChangedEventArgs)e).ComboBoxIndex == 0) && (SelectedIndexChanged != null))
            SelectedIndexChanged(this, new EventArgs());
    }    
}
}
