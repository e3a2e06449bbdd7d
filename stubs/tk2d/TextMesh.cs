// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh): it keeps its text and colour as state and shows on
// the host's text screen.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour, IScreenText
{
    public string text { get; set; } = "";
    public Color color { get; set; } = Color.white;
    string IScreenText.ScreenText => text;
}
