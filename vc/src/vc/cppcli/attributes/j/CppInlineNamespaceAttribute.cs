/*
 * Repeatable assembly attribute; its constructor receives a name and keeps none.
 */
namespace vc.cppcli.attributes.j {
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute: System.Attribute {
        public CppInlineNamespaceAttribute(string name) {
        }
    }
}
