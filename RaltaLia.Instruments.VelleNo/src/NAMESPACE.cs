/*
 * Declares one empty class, internal by default, in this namespace.
 */
namespace RaltaLia.Instruments.VelleNo
{
    class NAMESPACE
    {
    }
}
