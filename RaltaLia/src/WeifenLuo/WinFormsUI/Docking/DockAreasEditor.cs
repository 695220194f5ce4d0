/*
 * Edits a DockAreas flag value in a designer drop-down. The current value is spread over a checked
 * list with one row per enum value. After the drop-down closes, the checked rows are OR-ed into a
 * new value. Without an editor service the value comes back unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Designer editor for DockAreas: a drop-down list with one check box per flag.
    /// </summary>
    internal sealed class DockAreasEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider == null ? null :
                (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService == null)
                return value;

            // A null value or one of another type starts with no flags set.
            DockAreas areas = value is DockAreas ? (DockAreas)value : 0;
            using (CheckedListBox list = new CheckedListBox())
            {
                list.CheckOnClick = true;
                list.BorderStyle = BorderStyle.None;
                // A row is checked when all its bits are in the current value; for example, Float
                // | Document checks the Float and Document rows.
                foreach (DockAreas area in Enum.GetValues(typeof(DockAreas)))
                    list.Items.Add(area, (areas & area) == area);

                // Blocks until the drop-down closes, so the checked items read below are the final
                // choice.
                editorService.DropDownControl(list);

                // Starting from 0, unchecking every row gives an empty DockAreas.
                DockAreas result = 0;
                foreach (DockAreas area in list.CheckedItems)
                    result |= area;
                return result;
            }
        }
    }
}
