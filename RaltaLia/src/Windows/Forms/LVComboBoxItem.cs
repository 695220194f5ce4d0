using System;

using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms {
    /// <summary>
    /// Description résumée de LVComboBoxItem.
    /// </summary>
    internal class LVComboBoxItem : LVStaticItem {
        //Constructeur de la classe LVComboBoxItem.
        public LVComboBoxItem(Form paramParentForm) {
            // The parameterless constructor creates no control, so every member below throws on an
            // instance built that way.
            mControl = new ComboBox();
            System.Drawing.Font VLVFont = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World);
            mControl.Font = VLVFont;
            mControl.Text = "";
            mControl.BackColor = Color.White;
            ((ComboBox)mControl).DropDownStyle = ComboBoxStyle.DropDownList;
            mControl.Enabled = true;
            ((ComboBox)mControl).SelectedIndexChanged += new EventHandler(LVComboBoxItem_SelectedIndexChanged);
            ((ComboBox)mControl).SelectedValueChanged += new EventHandler(LVComboBoxItem_SelectedValueChanged);

            mParentForm = paramParentForm;
        }

        public LVComboBoxItem() {
        }

        //Events
        //Evenement qui se lance lorsque l'index du combo change, ToolStripComboBox existe mais ne supporte que MenuStrip
        public event EventHandler SelectedIndexChanged;
        //Evenement qui se lance lorsque la valeur du combo (la dernière dont le mouseOver a pas eu lieu à cause du combo)
        public event EventHandler SelectedValueChanged;

        //Accesseurs:
        //Obtient la collection contenue dans le combo (items).
        public ComboBox.ObjectCollection Items {
            get {
                // The live collection of the inner combo box: changes through it show up at once.
                return ((ComboBox)mControl).Items;
            }
        }

        //Get/set l'item actuellement sélectionné
        public object SelectedItem { 
            get {
                return ((ComboBox)mControl).SelectedItem;
            }
            set {
                ((ComboBox)mControl).SelectedItem = value;
            }
        }

        //Obtient la valeur max du dropdown
        public int MaxDropDownItems {
            get {
                return ((ComboBox)mControl).MaxDropDownItems;
            }
            set {
                ((ComboBox)mControl).MaxDropDownItems = value;
            }
        }

        //Get/set le text actuellement sélectionné
        public string SelectedText {
            get {
                return ((ComboBox)mControl).SelectedText;
            }
            set {
                ((ComboBox)mControl).SelectedText = value;
            }
        }

        //Get/set la valeur actuellement sélectionnée
        public object SelectedValue {
            get {
                return ((ComboBox)mControl).SelectedValue;
            }
            set {
                ((ComboBox)mControl).SelectedValue = value;
            }
        }

        //Get/set l'index actuellement sélectionné.
        public int SelectedIndex {
            get {
                return ((ComboBox)mControl).SelectedIndex;
            }
            set {
                ((ComboBox)mControl).SelectedIndex = value;
            }
        }

        //Get/set s'il est permis de faire du sorting
        public bool Sorted {
            get {
                return ((ComboBox)mControl).Sorted;
            }
            set {
                ((ComboBox)mControl).Sorted = value;
            }
        }

        //EventHandlers
        //Méthode Event Handler pour SelectedIndexChanged
        private void LVComboBoxItem_SelectedIndexChanged(object sender, EventArgs e) {
            // Re-raised with this item as sender, so subscribers never see the inner ComboBox.
            if (this.SelectedIndexChanged != null)
                this.SelectedIndexChanged(this, e);
        }

        //Méthode Event Handler pour SelectedValueChanged
        private void LVComboBoxItem_SelectedValueChanged(object sender, EventArgs e) {
            if (this.SelectedValueChanged != null)
                this.SelectedValueChanged(this, e);
        }
    }
}
