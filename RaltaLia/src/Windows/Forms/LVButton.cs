using System;
using System.Resources;
using System.Windows.Forms;

using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Button whose text follows the language, as LVLabel does.
	/// </summary>
	public class LVButton : Button, ITranslatable
	{
		public LVButton()
		{
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		public void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			TranslateText(this, paramEvent);
		}

		/// <summary>
		/// Sets the text of c from its translation ID, looked up as LVLabel does: the nearest
		/// ITranslatableContainer first, then the top-level inherited resources, then the event's.
		/// </summary>
		internal static void TranslateText(Control c, EventArgs paramEvent)
		{
			LVTranslateEventArgs args = (LVTranslateEventArgs)paramEvent;
			LVLanguagePropertyProvider provider = null;
			if (c.TopLevelControl != null)
				provider = (LVLanguagePropertyProvider)args.LanguagePropertyProviderHashtable[c.TopLevelControl];
			string id = provider != null ? provider.GetTranslationID(c) : "";
			if (id == "")
				return;
			ResourceManager resMgr = null;
			for (Control p = c; p != null && resMgr == null; p = p.Parent)
				if (p is ITranslatableContainer)
					resMgr = ((ITranslatableContainer)p).GetRessMgr();
			ResourceManager heritedResMgr = c.FindForm() is ITranslatableHeritedContainer ? ((ITranslatableHeritedContainer)c.FindForm()).GetHeritedRessMgr() : null;
			if (resMgr != null)
				c.Text = resMgr.GetString(id);
			if ((resMgr == null || c.Text == "") && heritedResMgr != null)
				c.Text = heritedResMgr.GetString(id);
			if (resMgr == null && heritedResMgr == null && args.ResourceManager != null)
				c.Text = args.ResourceManager.GetString(id);
		}

		protected override void Dispose(bool disposing)
		{
			LVLanguage.Translate -= new EventHandler(OnTranslate);
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Check box whose text follows the language, as LVButton does.
	/// </summary>
	public class LVCheckBox : CheckBox, ITranslatable
	{
		public LVCheckBox()
		{
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		public void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			LVButton.TranslateText(this, paramEvent);
		}

		protected override void Dispose(bool disposing)
		{
			LVLanguage.Translate -= new EventHandler(OnTranslate);
			base.Dispose(disposing);
		}
	}
}
