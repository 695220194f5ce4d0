/*
 * Splitter drag on IDragSource: BeginDrag takes the splitter rectangle, MoveSplitter an offset,
 * plus IsVertical, DragLimitBounds and EndDrag.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal interface ISplitterDragSource : IDragSource
    {
        void BeginDrag(Rectangle rectSplitter);
        void EndDrag();

        bool IsVertical { get; }

        Rectangle DragLimitBounds { get; }
        void MoveSplitter(int offset);
    }
}
