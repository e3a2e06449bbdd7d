// Stand-in for Spritedow Animator's SpriteAnimation: a named animation, its frames (sprites) and its speed.
// An animation without frames (its art is not here) plays blank frames.
using System.Collections.Generic;
using UnityEngine;

namespace Cynobex.SpritedowAnimator
{
    public class SpriteAnimation : ScriptableObject
    {
        [SerializeField] List<Sprite> frames = new List<Sprite>();
        [SerializeField] int fps = 30;

        internal List<Sprite> Frames => frames;
        public int FPS { get => fps; set => fps = value; }

        public override string ToString() => name;
    }
}
