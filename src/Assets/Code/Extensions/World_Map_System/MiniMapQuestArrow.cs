/*
 * Navigation arrow that MiniMap shows, hides and animates. isActive follows Show and Hide, so
 * after the flash MiniMap replays the animation only on arrows that are shown. The replay starts
 * at frame 0 and loops.
 */
using UnityEngine;

public class MiniMapQuestArrow : MonoBehaviour
{
	[SerializeField] private Cynobex.SpritedowAnimator.SpriteAnimator newQuestAnim = null;
    public bool isActive = false;

	public void PlayArrowQuestAnim()
    {
		newQuestAnim.PlayStartingAtFrame(0, true, false, Cynobex.SpritedowAnimator.LoopType.repeat);
	}

	public void Show()
    {
        isActive = true;
		gameObject.SetActive(true);
    }

    public void Hide()
    {
        isActive = false;
        gameObject.SetActive(false);
    }
}
