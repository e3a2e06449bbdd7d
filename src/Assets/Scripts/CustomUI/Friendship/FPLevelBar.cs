/*
 * A friendship level marker. Animate hides the level sprite and plays a looping level-up effect
 * from frame 0. The sprite shows again when the effect fires its custom event 2, which is
 * registered once in Awake.
 */
using UnityEngine;
using Cynobex.SpritedowAnimator;
using UnityEngine.Events;

public class FPLevelBar : MonoBehaviour
{
    [SerializeField]
    private SpriteAnimator friendshipUpFX;
    [SerializeField]
    private tk2dBaseSprite friendshipLevelSprite;

    private void Awake()
    {
        friendshipUpFX.AddCustomEvent(2).AddListener((BaseAnimator _arg) => {
            Show();
        });
    }

    public void Show()
    {
        friendshipLevelSprite.gameObject.SetActive(true);
    }

    public void Hide()
    {
        friendshipLevelSprite.gameObject.SetActive(false);
    }

    public void Animate()
    {
        Hide();
        friendshipUpFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);
    }
}
