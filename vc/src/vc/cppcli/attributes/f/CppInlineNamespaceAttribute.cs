/*
 * Repeatable assembly attribute; its constructor receives a name and discards it unused.
 */
namespace vc.cppcli.attributes.f {
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute: System.Attribute {
        public CppInlineNamespaceAttribute(string name) {
        }
    }
}
