// Stand-in for the namespaces (Cinemachine.Utility, CinemachineExtension) that files of src/ import without
// using any of their types: a namespace is seen from another assembly only through a type in it.
namespace Cinemachine.Utility
{
    internal static class NamespaceMarker { }
}

namespace CinemachineExtension
{
    internal static class NamespaceMarker { }
}
