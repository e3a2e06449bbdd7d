// Stand-in for Lean Pool (Lean.Pool): src/ only imports the namespace and calls nothing of it, so it holds
// nothing that src/ can reach.
namespace Lean.Pool { internal static class Imported { } }
