/*
 * Assembly-level attribute, repeatable; the constructor accepts a name but stores nothing.
 */
namespace vc.cppcli.attributes.i {
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute: System.Attribute {
        public CppInlineNamespaceAttribute(string name) {
        }
    }
}
