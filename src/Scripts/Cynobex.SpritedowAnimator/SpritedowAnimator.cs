namespace Cynobex.SpritedowAnimator
{
    /// <summary>
    /// Type for the Loop mode.
    /// </summary>
    public enum LoopType
    {
        /// <summary>
        /// repeat is 0, so an unset loop mode is repeat.
        /// </summary>
        repeat,
        yoyo
    }
}
