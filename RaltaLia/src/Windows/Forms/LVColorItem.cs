/*
 * Builds a white panel holding a small swatch label and a text label; setting ItemColor paints the
 * swatch and writes the RGB triple beside it. Clicking either label opens a ColorDialog seeded
 * with the current swatch color, applies the result through ItemColor and raises ColorChanged, but
 * only once Index has been set to something other than -1.
 */
namespace RaltaLia.Windows.Forms {
    using RaltaLia.Localization;
    using System;

    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    //Ce composant est un LVStaticItem composé d'un panel, d'un label affichant le code RGB de la couleur et d'un autre label affichant la couleur choisie.
    internal class LVColorItem : LVStaticItem {
        //Constructeur d'une nouvelle instance de LVColorItem.
        public LVColorItem(Form paramParentForm) {
            mControl = new Panel();
            // GraphicsUnit.World sizes the 11-unit Tahoma font in world units rather than points.
            System.Drawing.Font VLVFont = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World);
            mControl.Font = VLVFont;
            mControl.Text = "";
            mControl.BackColor = Color.White;
            mControl.Enabled = true;

            this.colorLabel = new LVLabel();
            this.mControl.Controls.Add(this.colorLabel);
            this.colorLabel.Location = new Point(2, 2);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(15, 12);
            this.colorLabel.BackColor = Color.White;
            this.colorLabel.Text = "";
            this.colorLabel.Click += new EventHandler(this.OnClick);

            this.txtColorLabel = new LVLabel();
            this.mControl.Controls.Add(this.txtColorLabel);
            // The text label starts two pixels right of the swatch, at x = 2 + 15 + 2 = 19.
            this.txtColorLabel.Location = new Point(this.colorLabel.Right + 2, 0);
            this.txtColorLabel.Name = "txtColorLabel";
            this.txtColorLabel.Size = new System.Drawing.Size(mControl.Width, mControl.Height);
            this.txtColorLabel.Text = "";
            this.txtColorLabel.BackColor = Color.White;
            this.txtColorLabel.Click += new EventHandler(this.OnClick);
            
            mParentForm = paramParentForm;
        }

        /// <summary>
        /// Creates no panel or labels, so ItemColor, BorderStyle, TextVisible and Dispose need the
        /// form constructor.
        /// </summary>
        public LVColorItem() {
        }

        //ItemColor accesseur, utilisé pour assigner ou avoir la couleur en cours;
        public Color ItemColor {
            get {
                return this.colorLabel.BackColor;
            }
            set {
                this.colorLabel.BackColor = value;
                // Each channel is written as a plain integer, so Color.FromArgb(255, 128, 0) shows
                // "255,128,0".
                this.txtColorLabel.Text = 
                    ((int)value.R).ToString("0") + "," + 
                    ((int)value.G).ToString("0") + "," + 
                    ((int)value.B).ToString("0");
            }
        }

        public int Index {
            get {
                return this.index;
            }
            set {
                this.index = value;
            }
        }

        public BorderStyle BorderStyle {
            set {
                this.colorLabel.BorderStyle = value;
            }
        }

        public bool TextVisible {
            set {
                this.txtColorLabel.Visible = value;
            }
        }

        public override void Dispose() {
            this.colorLabel.Dispose();
            this.txtColorLabel.Dispose();
            base.Dispose();
        }

        public event EventHandler ColorChanged;

        //Event implémenté pour afficher le color dialog box lorsqu'on clique sur le label (colorLabel)
        private void OnClick(object sender, EventArgs e) {
            ColorDialog colorDialog = new ColorDialog();
            // Index starts at -1, so clicks do nothing until a caller assigns an index.
            if (this.index != -1) {
                colorDialog.Color = this.colorLabel.BackColor;
                // Whatever way the dialog closes, its Color is applied; after a cancel that is the
                // seeded color, so the swatch stays the same yet ColorChanged still fires.
                colorDialog.ShowDialog();
                this.ItemColor = colorDialog.Color;
                if (this.ColorChanged != null)
                    this.ColorChanged(this, e);
            }
        }

        private LVLabel colorLabel;
        private LVLabel txtColorLabel;
        private int index = -1;
    }
}
