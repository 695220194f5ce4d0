/*
 * Base for settings shown as expandable collection entries. Each instance gets a fresh GUID string
 * as Id, the virtual General* texts feed the grid attributes, and SendDestroyNotification warns
 * listeners before disposing.
 */
using System;

using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;


namespace RaltaLia.Settings
{
	class ExpandableSetting : Setting
	{
		public ExpandableSetting()
		{
			// The field initializer below runs before this body, so the GUID replaces the empty
			// string; Id is XmlIgnore, so a deserialized instance keeps a new GUID.
			id = System.Guid.NewGuid().ToString();
		}
		protected string id = "";

		#region propriete

		#region Category/affichage dans la fenetre des propriete
		[Browsable(false)]
		public virtual string GeneralDisplayName
		{
			get { return ""; }
		}
		[Browsable(false)]
		public virtual string GeneralDisplayValue
		{
			get { return ""; }
		}
		[Browsable(false)]
		public virtual string GeneralCategory
		{
			get { return ""; }
		}
		[Browsable(false)]
		public virtual string GeneralDescription
		{
			get { return ""; }
		}
		[
		 XmlIgnore,
		 Browsable(false)
		]
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		#endregion

		#endregion

		#region Evenement
		public event System.EventHandler DestroyNotification;
		internal void SendDestroyNotification()
		{
			if(DestroyNotification!=null)
				DestroyNotification(this, new EventArgs());
			// Listeners run first, so a collection can unhook the item and drop its descriptor
			// before it is disposed.
			Dispose();
		}
		#endregion
	}
}
