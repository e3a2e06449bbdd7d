// Stand-in for TextMeshPro (TMPro): a text component keeps its text, colour and style as state, measures
// its preferred size from its text and font size, and shows on the host's text screen.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }

    public abstract class TMP_Text : MaskableGraphic, IScreenText
    {
        string value = "";
        public virtual string text { get => value; set => this.value = value ?? ""; }
        public FontStyles fontStyle { get; set; }
        float fontSize = 36f;

        static readonly Regex tags = new Regex("<[^<>]*>");
        string[] Lines => tags.Replace(value, "").Replace("\r", "").Split('\n');
        /// <summary>The width of its longest line, rich-text tags left out: half the font size a character.</summary>
        public float preferredWidth => Lines.Max(l => l.Length) * fontSize * 0.5f;
        /// <summary>The height of its lines, at the font size with a fifth between them.</summary>
        public float preferredHeight => value.Length == 0 ? 0f : Lines.Length * fontSize * 1.2f;

        string IScreenText.ScreenText => text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
