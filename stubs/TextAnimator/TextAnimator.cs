// Stand-in for Text Animator (Febucci.UI): src/ only imports the namespace and calls nothing of it, so it
// holds nothing that src/ can reach.
namespace Febucci.UI { internal static class Imported { } }
