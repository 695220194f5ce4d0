/*
 * Attribute carrying two settable flags, Reloadable and ReloadableAttr, whose meaning lies with
 * the code that reads them; the one-argument constructor leaves ReloadableAttr false.
 */
using System;

namespace RaltaLia.Settings
{
	
	internal class ReloadableAttribute : Attribute
	{
		private bool reloadable = false;
		private bool reloadableAttr = false;


		public ReloadableAttribute(bool reloadValue)
		{
			this.reloadable = reloadValue;
            this.reloadableAttr = false;
		}

		public ReloadableAttribute(bool reloadValue, bool reloadAttributes)
		{
			this.reloadable = reloadValue;
			this.reloadableAttr = reloadAttributes;
		}


		public bool Reloadable
		{
			get
			{
				return reloadable;
			}

			set
			{
				this.reloadable = value;
			}
		}

		public bool ReloadableAttr
		{
			get
			{
				return reloadableAttr;
			}

			set
			{
				this.reloadableAttr = value;
			}
		}

	}
}
