using System.Drawing;
using RaltaLia.Localization;
using System.Resources;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Objet de base pour le design des sch閙as et des diff閞ents composants graphiques qui les constituent
	/// </summary>
	internal class LVGraphic : LVGraphicDrawable
	{
        #region Constructeur et destructeur
        /// <summary>
        /// Adds no state of its own. Draw only forwards to LVGraphicDrawable, and the display
        /// listeners do nothing here.
        /// </summary>
        public LVGraphic()
        {

        }

		#endregion

		#region M閠hodes
        public override void Draw(Graphics g)
        {
            base.Draw(g);
        }
		#endregion

        #region EvenementListeners
        public void OnDisplayDraw() 
        {
            
        }

        public void OnDisplayResize() 
        {
            
        }

        #endregion



    }

}
