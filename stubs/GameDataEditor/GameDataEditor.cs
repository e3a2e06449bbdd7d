// Stand-in for GameDataEditor: src/ only imports the namespace and calls nothing of it, so it holds nothing
// that src/ can reach.
namespace GameDataEditor { internal static class Imported { } }
