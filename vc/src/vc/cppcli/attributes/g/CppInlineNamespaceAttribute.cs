/*
 * Assembly-level attribute that may repeat; its constructor takes a name and stores nothing.
 */
namespace vc.cppcli.attributes.g {
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute: System.Attribute {
        public CppInlineNamespaceAttribute(string name) {
        }
    }
}
