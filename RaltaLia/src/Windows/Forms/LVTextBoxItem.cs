/*
 * Wraps a TextBox as a list item, building and styling it in the form-taking constructor and
 * re-raising its TextChanged as the item's own event with the item as sender.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Item de type TextBox dans un LVListbox (v3.0
	/// </summary>
	internal class LVTextBoxItem : LVStaticItem
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="paramParentForm">Form contenu (proprietaire)</param>
		public LVTextBoxItem(Form paramParentForm) 
		{
			mControl = new TextBox();
			// GraphicsUnit.World sizes the font in the drawing surface's world units rather than
			// in points.
			Font localFont = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.World);
			mControl.Font = localFont;
			mControl.Text = "";
			mControl.BackColor = Color.White;
			mControl.Enabled = true;
			((TextBox)mControl).TextChanged +=new EventHandler(this.LVTextBoxItem_TextChanged);
			((TextBox)mControl).BorderStyle = BorderStyle.Fixed3D; 
			((TextBox)mControl).AutoSize = false;
			mParentForm = paramParentForm; 
		}

		public LVTextBoxItem() : base()
		{
		}

		public event EventHandler TextChanged;

		/// <summary>
		/// These properties cast mControl to TextBox, so they need an item whose control is a
		/// TextBox, as the form-taking constructor sets up.
		/// </summary>
		public HorizontalAlignment TextAlign 							{ get	{return ((TextBox)mControl).TextAlign;}
																			set {((TextBox)mControl).TextAlign = value;}}
		
		public bool ReadOnly											{ get	{return ((TextBox)mControl).ReadOnly;}
																			set {((TextBox)mControl).ReadOnly = value;}}

		public BorderStyle BorderStyle 									{ get	{return ((TextBox)mControl).BorderStyle;}
																			set {((TextBox)mControl).BorderStyle = value;}}
		protected void LVTextBoxItem_TextChanged(object sender, EventArgs e)
		{
			if(TextChanged != null)
				TextChanged(this, e);
		}
	}
}
