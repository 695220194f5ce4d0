using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVToolStrip.
	/// </summary>
	internal class LVToolStrip : ToolStrip
	{
		protected override void WndProc( ref System.Windows.Forms.Message m )
		{
			// Standard Win32 message id for WM_MOUSEACTIVATE.
			int WM_MOUSEACTIVATE = 0x0021;

			// if one of a control's ancestors is a ToolStrip (or any Control that 
			// returns true for GetTopLevel()), WM_MOUSEACTIVATE is sent twice.
			// First when you click on the ToolStrip than again when you click on 
			// the control itsef. This causes a change of focus even if you just 
			// wanted to select the control, not give it the focus.
			// In order to change fractionnal value in a good manner, we had to 
			// add this code portion to the parent of the desired field.

			if( m.Msg == WM_MOUSEACTIVATE )
			{
				// Taking focus on the first activation lets the later click go to the child
				// control without a second focus change.
				if( this.CanFocus && !this.Focused )
				{
					this.Focus();
				}
			}

			// The message is always passed on, so normal activation still happens.
			base.WndProc( ref m );
		}
	}
}
