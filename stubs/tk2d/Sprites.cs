// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite and its simple, sliced and clipped kinds): each keeps
// its sprite name, colour, flip, sorting order, size and clipping (its fill) as state and draws nothing. The base is
// not abstract, so that a field of its type gets a blank placeholder.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public string spriteName { get; private set; } = "";
    public Color color { get; set; } = Color.white;
    public bool FlipX { get; set; }
    public int SortingOrder { get; set; }

    public void SetSprite(string name) => spriteName = name ?? "";
    /// <summary>Rebuilds the mesh from the state; there is no mesh to draw here.</summary>
    public void ForceBuild() { }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions { get; set; } = new Vector2(50, 50);
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipTopRight { get; set; } = Vector2.one;
}
