/*
 * Five modes numbered 0 to 4 in declared order, Single first and MoreThan12 last.
 */
namespace RaltaLia.Windows.GuiComponents
{
    internal enum FunctionnalyMode {Single, Multi, MoreThan6, MoreThan9, MoreThan12};
}
