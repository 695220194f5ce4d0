namespace WeifenLuo.WinFormsUI.Docking
{
    internal static class Measures
    {
        public const int SplitterSize = 4;  // the width or height of splitters
    }

    internal static class MeasurePane
    {
        public const int MinSize = 24;
    }
}
