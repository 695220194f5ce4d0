/*
 * A context menu whose item visibility is driven by a bit mask built from code names, and which
 * re-raises the events of all its items as its own. SetCode turns a comma-separated list of names
 * into a mask by summing the bit of each name's position in Codes. SetVisibility then shows each
 * item whose own code, read through CodeProvider, shares a bit with that mask. EnableItemEvents
 * hooks every item, nested ones included, so click, draw, measure, popup, select and dispose reach
 * subscribers together with the item's id from IdProvider.
 */
using System;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	internal class LVDrawingContextMenu : LVContextMenu
	{
		#region Attributs
		/// <summary>
		/// Ordered code names; a name's position decides its bit, see GetStringIndice.
		/// </summary>
		protected string[]			mCodes		= null;
		protected LVCodePropertyProvider mCodeProvider = null;
		protected LVIdPropertyProvider   mIdProvider	 = null;
        #endregion

        #region Constructeur
		public LVDrawingContextMenu()
		{
        }
		
		#endregion

		#region M閠hodes

		public void SetCode(string code) 
		{
			// Does nothing until both CodeProvider and Codes are set.
			if (mCodeProvider != null && mCodes != null)
			{
				char[] chars = code.ToCharArray();
				string currChar = "";
				int codeResult = 0;
				for(int i=0;i<chars.Length; i++)
				{
					// Spaces are dropped anywhere, so " A , C " parses like "A,C". Bits are added,
					// not ORed: a name listed twice adds its bit twice, e.g. 1 + 1 = 2.
					if (chars[i] != ' ')
					{
						if (chars[i]==',')
						{
							codeResult += GetStringIndice(currChar);
							currChar = "";
						}
						else
						{
							currChar += chars[i];
						}
					}
				}
				// The last name has no trailing comma and is added here. With Codes
				// {"none","A","B","C"}, "A, C" gives 1 + 4 = 5.
				codeResult += GetStringIndice(currChar);
				SetVisibility(this.MenuItems, codeResult);		
			}
		}

		#region Accesseurs

		public LVCodePropertyProvider CodeProvider
		{
			get
			{
				return mCodeProvider;
			}
			set
			{
				mCodeProvider = value;
			}
		}
		public LVIdPropertyProvider IdProvider
		{
			get
			{
				return mIdProvider;
			}
			set
			{
				mIdProvider = value;
			}
		}
		public string[] Codes
		{
			get
			{
				return mCodes;
			}
			set
			{
				mCodes = value;
			}
		}
		#endregion
		#endregion
		#region Evenements
		public event EventHandler ItemPopup;
		public event EventHandler ItemClick;
		public event EventHandler ItemSelect;
		public event EventHandler ItemMesure;
		public event EventHandler ItemDraw;
		public event EventHandler ItemDispose;
		#endregion

		#region M閠hodes
		protected void SetVisibility(Menu.MenuItemCollection itemCollection, int code) 
		{
			for (int i=0; i<itemCollection.Count; i++) 
			{
                // Each item is hidden first and shown only when its code shares a bit with the
                // mask; children are visited only under shown items, so those under a hidden item
                // keep their previous visibility.
                itemCollection[i].Visible = false;
                if ((GetStringIndice(mCodeProvider.GetCode(itemCollection[i])) & code) != 0)
				{
					itemCollection[i].Visible = true;
					SetVisibility(itemCollection[i].MenuItems, code);
				}
			}
		}

		protected int GetStringIndice(string str) 
		{
			for(int i=0;i< mCodes.Length;i++)
			{
				if (mCodes[i] == str)
				{
					// Position 0 and unknown names both give 0, so an item with either code is
					// always hidden; position i of 1 or more gives 2^(i-1), e.g. position 3 gives
					// 4.
					if (i==0)
						return 0;
					else
					{
						return (int) Math.Pow(2, i -1 );
					}
				}
			}
			return 0;
		}

		public void EnableItemEvents()
		{
			// Only the items present now are hooked, and each call adds another set of handlers.
			ConnectToEvents(this.MenuItems);
		}

		protected void ConnectToEvents(Menu.MenuItemCollection aItems)
		{
			for (int i=0;i<aItems.Count;i++)
			{
				if (aItems[i].IsParent)
				{
					ConnectToEvents(aItems[i].MenuItems);
				}
				aItems[i].Click += new EventHandler(this.OnItemClick);
				aItems[i].Disposed += new EventHandler(this.OnItemDisposed);

				aItems[i].DrawItem += new DrawItemEventHandler(this.OnItemDrawItem);
				aItems[i].MeasureItem += new MeasureItemEventHandler(this.OnItemMeasureItem);
				aItems[i].Popup += new EventHandler(this.OnItemPopup);
				aItems[i].Select += new EventHandler(this.OnItemSelect);
			}
		}
		#endregion
		#region EvenementsListener

		/// <summary>
		/// Each handler raises with this menu as sender; IdProvider must be set once any subscriber
		/// exists, since GetId is called on it.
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

		protected void OnItemMeasureItem(object sender, MeasureItemEventArgs e) 
		{
			if (ItemMesure != null) {
				LVModuleMenuMesureEventArgs mesureEvent = new LVModuleMenuMesureEventArgs(mIdProvider.GetId((MenuItem)sender), (MenuItem)sender, e);
				ItemMesure(this, mesureEvent);
				// The sizes chosen by the subscriber are copied back into the original event, so
				// the item is measured with them.
				e.ItemHeight = mesureEvent.ItemHeight;
				e.ItemWidth = mesureEvent.ItemWidth;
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
		#endregion
	}
}
