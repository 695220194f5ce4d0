/*
 * Repeatable assembly-level attribute whose constructor accepts a name but keeps nothing.
 */
namespace vc.cppcli.attributes.h {
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute: System.Attribute {
        public CppInlineNamespaceAttribute(string name) {
        }
    }
}
