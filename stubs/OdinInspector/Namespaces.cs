// Stand-in for the namespaces of Odin Inspector (Sirenix.Serialization, Sirenix.Utilities) that files of src/
// import without using any of their types: a namespace is seen from another assembly only through a type in it.
namespace Sirenix.Serialization
{
    internal static class NamespaceMarker { }
}

namespace Sirenix.Utilities
{
    internal static class NamespaceMarker { }
}
