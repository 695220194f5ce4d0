/*
 * Assembly-level attribute that may repeat; its constructor takes a name and keeps none.
 */
namespace vc.cppcli.attributes.d {
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute: System.Attribute {
        public CppInlineNamespaceAttribute(string name) {
        }
    }
}
