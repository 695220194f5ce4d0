namespace RaltaLia.Windows.Forms {
    using RaltaLia.Localization;
    using System;
    using System.Resources;
    using System.Windows.Forms;

    //Ce composant est une ColumnHeader (le titre de chacune des colonnes) qui peut être traduits dynamiquement à l'exécution.
    internal class LVColumnHeader : ColumnHeader, ITranslatable {
        private LVTranslatableContent mLVTranslatableContent;

        //Constructeur de LVColumnHeader, il prend le contenu traductible en paramètre.
        public LVColumnHeader(LVTranslatableContent paramLVTranslatableContent) {
            mLVTranslatableContent = paramLVTranslatableContent;
            // A column header is not a control, so the content gets no parent to look up resources
            // from.
            mLVTranslatableContent.Parent = null;
            // Subscribes to the static Translate event at construction. Dispose must unsubscribe,
            // or the static event keeps this header alive.
            LVLanguage.Translate += new EventHandler(this.OnTranslate);
        }

        //Méthode OnTranslate, effectue la mise-à-jour.
        public void OnTranslate(object paramSender, System.EventArgs paramEvent) {
            this.Text = this.mLVTranslatableContent.ToString();
        }

        //Méthode Dispose
        protected override void Dispose(bool disposing) {
            LVLanguage.Translate -= new EventHandler(this.OnTranslate);
            // The header owns its content and disposes it with itself.
            this.mLVTranslatableContent.Dispose();
            base.Dispose(disposing);
        }
    }
}
