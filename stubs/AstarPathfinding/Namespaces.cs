// Stand-in for the namespaces of the A* Pathfinding Project (Pathfinding.Util, Pathfinding.RVO,
// Pathfinding.Examples) that files of src/ import without using any of their types: a namespace is seen from
// another assembly only through a type in it.
namespace Pathfinding.Util
{
    internal static class NamespaceMarker { }
}

namespace Pathfinding.RVO
{
    internal static class NamespaceMarker { }
}

namespace Pathfinding.Examples
{
    internal static class NamespaceMarker { }
}
