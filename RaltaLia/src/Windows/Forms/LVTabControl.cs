/*
 * A TabControl that can be created with an array of LVTabPage pages added at once; it adds nothing
 * else.
 */
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVTabControl.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(typeof(RaltaLia.Windows.Forms.LVTabControl), "Resources.LVTabControl.bmp")]
	internal class LVTabControl : System.Windows.Forms.TabControl
	{
		public LVTabControl()
		{
		}

		public LVTabControl(LVTabPage[] paramLVTabPages)
		{
			this.Controls.AddRange(paramLVTabPages);
		}
	}
}
