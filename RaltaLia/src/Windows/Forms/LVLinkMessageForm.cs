using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// This class is used to display a text with some hyperlinks.
    /// </summary>
    partial class LVLinkMessageForm : System.Windows.Forms.Form
    {
        // spacing on each side of the form, in pixels
        private const int FORM_WIDTH_SPACING = 50;
        // spacing between label and bottom of the widget, in pixels
        private const int FORM_BOTTOM_SPACING = 60;
        // defines the distance between the top of the form and the top edge of the label
        private const int LABEL_SPACING = 20;

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="caption">The title of the form.</param>
        /// <param name="text">The text displayed in the label.</param>
        /// <param name="linkText">The text that will be clickable.</param>
        /// <param name="url">The destination web address.</param>
        /// <param name="occurence">The number of the occurence of the searched text to use as the clickable link.</param>
        /// <remarks>This forms displays a label and a link in a dummy dialog box with an OK button; it is used in an English-specific
        /// context, where the link (web address) has to stay in English; the link text can be redefined.</remarks>
        public LVLinkMessageForm(string caption, string text, string linkText, string url, int occurence = 1)
        {
            // minimum occurence supported is 1.
            if (occurence < 1)
            {
                // Values below 1 are clamped to the first occurrence.
                occurence = 1;
            }

            // InitializeComponent creates linkLabel1, so the text and link can only be set after
            // it.
            InitializeComponent();

            //initialize text elements
            this.Text = caption;
            linkLabel1.Text = text;
            InitializeHyperlinks(linkText, occurence, url);
        }

        /// <summary>
        /// Adds a hyperlink on the given occurence of a searched text in the label
        /// </summary>
        /// <param name="linkText">The link text to search in the label.</param>
        /// <param name="occurence">The number of the occurence of the link in the label.</param>
        /// <param name="url">The URL address to use as link.</param>
        /// <remarks>To simplify readability, this function uses the linkLabel1 object which contains the text to parse; it also makes
        /// the form size as small (but readable) as possible by adjusting the size of the label to accomodate the text; the method is long
        /// but splits a couple of hard-coded values in different const int, so these values can be adjusted in one place</remarks>
        private void InitializeHyperlinks(string linkText, int occurence, string url)
        {
            int start = -1;

            Graphics g = this.CreateGraphics();
            SizeF textSize;

            // Finds the nth match. Each search starts one character after the previous match's
            // start, so matches may overlap. Example: text "aaa", link "aa" and occurrence 2 give
            // start 1.
            for (int i = 1; i <= occurence; i++)
            {
                start++;
                start = this.linkLabel1.Text.IndexOf(linkText, start);
                if (start == -1) break;
            }  
            

            // Fewer matches than occurence throws instead of showing the dialog.
            if (start == -1) throw new System.Exception("L'occurence du texte à \"hyperlier\" n'a pas été trouvé");

            // The link range is a character position and length in the label text, so later
            // resizing leaves it in place.
            this.linkLabel1.Links.Add(start, linkText.Length, url);

            // sets the width of the label to the form width minus the side spacing
            this.linkLabel1.Width = this.Width - FORM_WIDTH_SPACING;
            // 25 is half of FORM_WIDTH_SPACING. This keeps the label centred once its width is the
            // form width minus that spacing.
            this.linkLabel1.Location = new Point(25, LABEL_SPACING);

            // measures the size needed to display the text in the label
            textSize = g.MeasureString(this.linkLabel1.Text, this.linkLabel1.Font, this.linkLabel1.Width);

            // sets the size of the label according to the measurement performed above
            linkLabel1.Height = (int)Math.Ceiling(textSize.Height);
            
            // sets the width according to the size calculated above; only if the original width is longer than this
            // calculated width value
            if (textSize.Width < this.Width - FORM_WIDTH_SPACING)
            {
                // The form only shrinks. A 449-pixel form with text 200 wide becomes 250 wide,
                // with a 200-pixel label; wider text keeps the original width.
                this.Width = (int)Math.Ceiling(textSize.Width) + FORM_WIDTH_SPACING;
            }

            // compute the width of the label after the final width has been computed
            
            this.linkLabel1.Width = this.Width - FORM_WIDTH_SPACING;
            
            // sets the height of the form, according to the label height.
            this.Height = 40 + linkLabel1.Height + FORM_BOTTOM_SPACING;
        }

        /// <summary>
        /// Allows clicking on link to trigger the proper behavior.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Once the link is clicked it's color will changed once it is visited, and the link visited page will go open. 
            linkLabel1.Links[linkLabel1.Links.IndexOf(e.Link)].Visited = true;
            // LinkData is the url passed to the constructor; Process.Start opens it with the
            // shell's default handler.
            System.Diagnostics.Process.Start(e.Link.LinkData as string);
        }

        /// <summary>
        /// Closes the form when the OK button is pressed.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
