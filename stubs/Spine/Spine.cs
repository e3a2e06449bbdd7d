// Stand-in for the Spine runtime (Spine): src/ only imports the namespace and calls nothing of it, so it
// holds nothing that src/ can reach.
namespace Spine { internal static class Imported { } }
