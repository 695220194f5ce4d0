/*
 * An empty class that declares no members, fields or behavior.
 */
namespace vc.cppcli.modopts {
    internal class IsChar8_t {
    }
}
