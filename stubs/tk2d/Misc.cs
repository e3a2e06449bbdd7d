// Stand-in for the rest of 2D Toolkit that src/ names: the sprite collection, the UI mask and the camera
// anchor, kept as plain state; and the namespaces tk2dUI and TK2DROOT, which some files import and name
// nothing of (every tk2d type that src/ uses is global), each with one plain type so that it exists.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dUIMask : MonoBehaviour
{
    public Vector2 size { get; set; } = new Vector2(1, 1);
    public void Build() { }
}

public class tk2dCameraAnchor : MonoBehaviour
{
    public Camera AnchorCamera { get; set; }
}

namespace tk2dUI
{
    /// <summary>The UI part of 2D Toolkit.</summary>
    public static class tk2dUIPackage { }
}

namespace TK2DROOT
{
    /// <summary>The root of 2D Toolkit.</summary>
    public static class tk2dRootPackage { }
}
