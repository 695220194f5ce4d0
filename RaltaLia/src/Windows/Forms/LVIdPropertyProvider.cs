/////////////////////////////////////////////////////////////////////////////////

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using RaltaLia.Localization;

///////////////////////////////////////////////////////////////////////////////


namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Extender provider that gives MenuItem components a string Id property in the designer, kept
	/// in a hashtable keyed by the component. GetId returns the stored string, or the empty default
	/// when nothing or null is stored. SetId overwrites any earlier entry, and CanExtend limits the
	/// property to MenuItem instances. The container constructor registers the provider with that
	/// container.
	/// </summary>
	[ProvideProperty("Id", typeof(Component))]
	[System.Drawing.ToolboxBitmap(typeof(LVCodePropertyProvider), "Resources.LVIdPropertyProvider.bmp")]
	public class LVIdPropertyProvider:Component, IExtenderProvider
	{
		private Hashtable mComponentsTable = new Hashtable ();

		private const string DEFAULT_TEXT = "";

		//=====================================================================
		//	Constructeur
		//=====================================================================
		public LVIdPropertyProvider (IContainer paramContainer)
		{
			paramContainer.Add (this);
		}

		public LVIdPropertyProvider ()
		{
		}

		[
		Category("Misc"),
		DefaultValue(DEFAULT_TEXT),
		Description ("String qui identifit le MenuItem dans le Menu."),
		]
		public string GetId (object paramObject)
		{
			if (mComponentsTable.ContainsKey (paramObject) &&
				mComponentsTable [paramObject] != null)
			{
				return (string)mComponentsTable [paramObject];
			    }
			else
			{
				return DEFAULT_TEXT;
			    }
			}

		public void SetId (object paramObject, string paramString)
		{
			// Storing null leaves a key that GetId treats as unset.
			mComponentsTable [paramObject] = paramString;
			    }

		bool IExtenderProvider.CanExtend (object paramTarget)
		{
			return (paramTarget is MenuItem);
			    }
	}
}
