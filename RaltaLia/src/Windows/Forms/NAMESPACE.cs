/*
 * Declares an empty internal class with no members in the RaltaLia.Windows.Forms namespace.
 */
namespace RaltaLia.Windows.Forms
{
    class NAMESPACE
    {
    }
}
