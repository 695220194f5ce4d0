using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Description: Classe responsable du stockage des données de couleur d'un pixel (Cartes [2 axes X,Y] & [3 données Z])
    /// </summary>     
    class LVGraphicPixelData
    {

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public LVGraphicPixelData() : this(0, 0, 0, 0, Color.Black) { }

        /// <summary>
        /// Constructeur avec Paramêtres
        /// </summary>
        public LVGraphicPixelData(float x, float y, float width, float height, Color color)
        {
            // X and Y are axis values. The flat drawing mode treats them as the centre of the
            // cell, and Width and Height as its size in axis units.
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Color = color;
        }

        /// <summary>
        /// Coordonées X
        /// </summary>
        public float X { get; set; }

        /// <summary>
        /// Coordonées Y
        /// </summary>
        public float Y { get; set; }

        /// <summary>
        /// Largeur
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// Hauteur
        /// </summary>
        public float Height { get; set; }

        /// <summary>
        /// Couleur
        /// </summary>
        public Color Color { get; set; }
    }
}
