// Stand-in for DOTween (DG.Tweening and its Core and Plugins.Options namespaces): src/ only imports these
// namespaces and calls nothing of them, so they hold nothing that src/ can reach.
namespace DG.Tweening { internal static class Imported { } }
namespace DG.Tweening.Core { internal static class Imported { } }
namespace DG.Tweening.Plugins.Options { internal static class Imported { } }
