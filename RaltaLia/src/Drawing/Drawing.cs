using System.Drawing;

namespace RaltaLia.Drawing
{
    /// <summary>
    /// Represents a IDrawingEngine object
    /// </summary>
    internal interface IDrawingEngine
    {
        /// <summary>
        /// Returns the object's graphics
        /// </summary>
        Graphics GetGraphics();
    }

    /// <summary>
    /// Represents an object whose can be drawn
    /// </summary>
    internal interface IDrawable
    {
        /// <summary>
        /// Draws the object on drawingEngine
        /// </summary>
        /// <param name="drawingEngine">Drawing engine to use</param>
        void Draw(IDrawingEngine drawingEngine);
    }
}
