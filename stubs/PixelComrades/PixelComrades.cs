// Stand-in for PixelComrades: src/ only imports the namespace and calls nothing of it, so it holds nothing
// that src/ can reach.
namespace PixelComrades { internal static class Imported { } }
