/*
 * Drives the potion-craft cauldron's visual sequence: closing the lid, shaking with steam puffs,
 * then a chain of timed glows that reveals the crafted potion icon. Init must run first to wire
 * the callbacks and cache the icon material. StartCauldron then plays the lid-close clip, and the
 * end of that clip leads into the shake state, either directly or after the limiter has counted
 * down through CauldronOn. While shaking, the owner must call CauldronUpdate every frame. When the
 * shake effect reports completion, CauldronShakeCompelte runs the reveal tweens and finally raises
 * OnPotionCraftComplete. SkipCauldron jumps to that final look at any point, and ResetCauldron
 * returns everything to idle.
 */
using System;
using System.Collections.Generic;
using Cynobex.SpritedowAnimator;
using TMPro;
using UnityEngine;

public class PotionCraftCauldron : MonoBehaviour
{


    #region Cauldron Const
    private const string CAULDRON_LID_CLOSE_ANIM = "UI_ANIM_CAULDRON_LID_CLOSE";
    private const string CAULDRON_LID_OPEN_ANIM = "UI_ANIM_CAULDRON_LID_OPEN";
    #endregion

    #region Cauldron Split Variables
    /// <summary>
    /// Phase of the sequence. Only SHAKE has per-frame work in CauldronUpdate, and NONE makes that
    /// method return at once.
    /// </summary>
    private enum CauldronState
    {
        NONE,
        CLOSE_LID,
        SHAKE,
        OPEN_LID,
    }
    private CauldronState animationState;

    /// <summary>
    /// Seconds since the last steam puff while shaking. It is zeroed on entering SHAKE and after
    /// each puff.
    /// </summary>
    private float timeElapsed;
    private float stateLength;
    #endregion

    #region Cauldron
    /// <summary>
    /// One root object per cauldron level, at index level minus one. SetCauldron enables just one
    /// of them.
    /// </summary>
    [SerializeField] private List<GameObject> cauldronObjectLevelList;
    [SerializeField] private SpriteShakeFX cauldronShakeFX;

    [SerializeField] private tk2dBaseSprite potionIcon;
    [SerializeField] private ParticleSystem potionParticle;
    private Material potionIconMaterial;

    [SerializeField] private PotionCraftCauldronLimiter cauldronLimiter;

    private ItemData potionData;

    /// <summary>
    /// Raised when shaking begins, whichever path reached the shake state.
    /// </summary>
    public EventHandler OnLidCloseComplete;
    public EventHandler OnLidOpenComplete;
    /// <summary>
    /// Raised at the end of the reveal chain, and also by SkipCauldron.
    /// </summary>
    public EventHandler OnPotionCraftComplete;


    [SerializeField] private SpriteAnimator cauldronLidAnim;
    [SerializeField] private SpriteAnimator cauldronLidOpenFX;
    [SerializeField] private SpriteAnimator cauldronRingFX;
    [SerializeField] private SpriteAnimator cauldronOuterRingFX;
    [SerializeField] private SpriteAnimator cauldronHaloFX;

    [SerializeField] private List<SpriteAnimator> cauldronSteamStartFXList;
    /// <summary>
    /// Index of the next steam effect to play. It cycles from 0 to 3.
    /// </summary>
    private int steamCnt;

    [SerializeField] private SpriteRenderer cauldronLidFX;
    [SerializeField] private SpriteRenderer cauldronBrightFX;
    #endregion
    #region SFX
    [SerializeField] private AudioEnum.SFXID closeLidSFX;
    [SerializeField] private AudioEnum.SFXID openLidSFX;
    [SerializeField] private AudioEnum.SFXID cauldronBoilingFX;
    [SerializeField] private AudioEnum.SFXID cauldronShakeSFX;
    [SerializeField] private AudioEnum.SFXID FXLightSFX;
    [SerializeField] private AudioEnum.SFXID FXSuccessSFX;

    #endregion

    #region Initialization
    public void Init()
    {
        // The shake effect's completion starts the reveal, and the limiter's countdown end starts
        // the shake, so both must be wired before StartCauldron.
        cauldronShakeFX.OnShakeComplete = CauldronShakeCompelte;
        cauldronLimiter.OnLimiterAnimComplete = CauldronOn;

        cauldronLidAnim.AddCustomEventAtEnd(CAULDRON_LID_CLOSE_ANIM).AddListener(CauldronLidCloseComplete);
        cauldronLidAnim.AddCustomEventAtEnd(CAULDRON_LID_OPEN_ANIM).AddListener(CauldronLidOpenComplete);

        // Renderer.material gives this renderer its own material instance, so setting _Brightness
        // affects only this icon.
        potionIconMaterial = potionIcon.GetComponent<Renderer>().material;
        animationState = CauldronState.NONE;
    }

    /// <summary>
    /// Shows only the object for the given 1-based level: level 2 enables index 1. A level of 0, or
    /// one above the list count, throws.
    /// </summary>
    public void SetCauldron(int _level)
    {
        for (int i = 0; i < cauldronObjectLevelList.Count; i++)
        {
            cauldronObjectLevelList[i].SetActive(false);
        }
        cauldronObjectLevelList[_level - 1].SetActive(true);
    }
    #endregion

    #region Animation
    /// <summary>
    /// The end-of-clip event attached in Init continues the sequence from here.
    /// </summary>
    public void StartCauldron()
    {
        cauldronLidAnim.gameObject.SetActive(true);

        cauldronLidAnim.PlayStartingAtFrame(CAULDRON_LID_CLOSE_ANIM, 0, true, false, LoopType.repeat);

        Chemist_SFX.PLAY_SFX_UI(closeLidSFX);
    }

    /// <summary>
    /// Cancels pending tweens first, so a half-run reveal chain cannot later overwrite the forced
    /// final state: icon at brightness 0, halo looping, flash hidden, limiter slots hidden.
    /// </summary>
    public void SkipCauldron()
    {
        if (cauldronShakeFX.IsActive)
            cauldronShakeFX.Stop();

        LeanTween.cancelAll(gameObject);

        cauldronBrightFX.gameObject.SetActive(false);
        potionIcon.gameObject.SetActive(true);
        potionIconMaterial.SetFloat("_Brightness", 0);

        cauldronHaloFX.gameObject.SetActive(true);
        cauldronHaloFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);

        cauldronLimiter.LimiterReset();

        // Listeners get the same completion event as after a full run, so they need not know the
        // sequence was skipped.
        if (OnPotionCraftComplete != null)
            OnPotionCraftComplete(this, EventArgs.Empty);
    }

    /// <summary>
    /// The sprite name is the potion ID's enum name, so the icon collection needs a sprite with
    /// exactly that name.
    /// </summary>
    public void SetPotion(PotionSO _potionData)
    {
        string name = _potionData.GetPotionID.ToString();
        potionIcon.SetSprite(name);
    }

    public void ShowPotion()
    {
        potionIcon.gameObject.SetActive(true);
    }

    public void HidePotion()
    {
        potionIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Setting NONE stops CauldronUpdate from doing work until a new sequence enters SHAKE.
    /// </summary>
    public void ResetCauldron()
    {
        potionIcon.gameObject.SetActive(false);
        cauldronHaloFX.Stop();

        cauldronHaloFX.gameObject.SetActive(false);
        cauldronBrightFX.gameObject.SetActive(false);
        cauldronLidFX.gameObject.SetActive(false);

        potionParticle.Stop();
        cauldronLimiter.LimiterReset();
        animationState = CauldronState.NONE;
    }
    #endregion

    /// <summary>
    /// Must be called every frame by the owner. In SHAKE it advances the shake effect on each call
    /// and plays one steam puff whenever at least 0.05 s have built up, then restarts the count. At
    /// 60 fps, about 0.0167 s per frame, that is a puff roughly every third or fourth frame.
    /// </summary>
    public void CauldronUpdate()
    {
        if (animationState == CauldronState.NONE)
            return;

        timeElapsed += Time.deltaTime;
        Mathf.Min(timeElapsed, stateLength);



        switch (animationState)
        {
            case CauldronState.SHAKE:
                cauldronShakeFX.Shake();

                if (timeElapsed >= 0.05f)
                {
                    PlayCauldronSteam();
                    timeElapsed = 0;
                }
                break;
        }
    }

    #region CALL BACKS
    private void CauldronLidCloseComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) 
    {
        // Starts the boiling sound and the shake, and zeroes the timer so the first puff waits a
        // full 0.05 s.
        animationState = CauldronState.SHAKE;
        Chemist_SFX.PLAY_SFX_UI(cauldronBoilingFX);
        cauldronShakeFX.SetShake();
        timeElapsed = 0;

        if (OnLidCloseComplete != null)
            OnLidCloseComplete(this, EventArgs.Empty);
    }

    private void CauldronLidOpenComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
    }

    /// <summary>
    /// Runs when the shake effect reports completion. Each stage starts in the previous tween's
    /// completion callback. All closures share the local color _c, so its alpha carries over from
    /// the lid glow to the bright flash. The timing is: 0.1 s delay plus 0.15 s glow-in, then 0.3 s
    /// plus 0.15 s before the rings and lid-open clip, 0.15 s flash-in, 0.1 s plus 0.15 s
    /// flash-out, and 0.15 s icon fade, about 1.25 s in total.
    /// </summary>
    private void CauldronShakeCompelte(object s, EventArgs e)
    {
        animationState = CauldronState.OPEN_LID;

        Chemist_SFX.PLAY_SFX_UI(FXLightSFX);

        cauldronLidFX.gameObject.SetActive(true);
        Color _c = cauldronLidFX.color;
        _c.a = 0;
        cauldronLidFX.color = _c;
        potionIcon.gameObject.SetActive(true);
        // Brightness starts at 0 so the later tweens ramp from a known value.
        potionIconMaterial.SetFloat("_Brightness", 0);

        // The tweens in this chain are all created on this object, which is what SkipCauldron's
        // cancel targets.
        LeanTween.value(this.gameObject, 0, 1, 0.15f)
            .setDelay(0.1f)
            .setOnUpdate((float _value) =>
            {
                _c.a = _value;
                cauldronLidFX.color = _c;
            })
            .setOnComplete(() =>
            {
                cauldronOuterRingFX.gameObject.SetActive(true);
                cauldronOuterRingFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);
                // This tween has no update callback, so it only waits 0.3 s plus 0.15 s. The glow
                // is cut to 0 in its completion.
                LeanTween.value(this.gameObject, 1, 0, 0.15f)
                    .setDelay(0.3f)
                    .setOnComplete(() =>
                    {
                        _c.a = 0;
                        cauldronLidFX.color = _c;

                        cauldronRingFX.gameObject.SetActive(true);
                        cauldronLidOpenFX.gameObject.SetActive(true);

                        cauldronRingFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);
                        cauldronLidOpenFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);

                        cauldronBrightFX.gameObject.SetActive(true);

                        Chemist_SFX.PLAY_SFX_UI(openLidSFX);
                        cauldronLidAnim.PlayStartingAtFrame(CAULDRON_LID_OPEN_ANIM, 0, true, false, LoopType.repeat);

                        LeanTween.value(this.gameObject, 0, 1, 0.15f)
                            .setOnUpdate((float _value) =>
                            {
                                _c.a = _value;
                                // Icon brightness and flash alpha rise together from 0 to 1. The
                                // flash takes the lid glow's RGB, held in _c.
                                potionIconMaterial.SetFloat("_Brightness", _value);
                                cauldronBrightFX.color = _c;
                            })
                            .setOnComplete(() =>
                            {
                                LeanTween.value(this.gameObject, 1, 0, 0.15f)
                                    .setDelay(0.1f)
                                    .setOnUpdate((float _a) =>
                                    {
                                        Color c = cauldronBrightFX.color;
                                        c.a = _a;
                                        // Brightness restarts at 0 and climbs back to 1 as the
                                        // flash alpha falls: at _a = 0.25 the icon is at 0.75.
                                        float _b = 1 - _a;
                                        potionIconMaterial.SetFloat("_Brightness", _b);
                                        cauldronBrightFX.color = c;
                                    })
                                    .setOnComplete(() =>
                                    {
                                        cauldronHaloFX.gameObject.SetActive(true);
                                        cauldronHaloFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);

                                        LeanTween.value(this.gameObject, 1, 0, 0.15f)
                                            .setOnUpdate((float _a) =>
                                            {
                                                // Final fade of icon brightness from 1 to 0. The
                                                // particle Play is called on every update of this
                                                // tween.
                                                potionIconMaterial.SetFloat("_Brightness", _a);
                                                potionParticle.Play();
                                            })
                                            .setOnComplete(() =>
                                            {
                                                Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_Object_Cauldron_Potion_Success);
                                                if (OnPotionCraftComplete != null)
                                                    OnPotionCraftComplete(this, EventArgs.Empty);
                                            });
                                    });
                            });

                    });
            });
    }
    #endregion

    /// <summary>
    /// Each puff plays the next steam effect and wraps after index 3, so the list needs at least
    /// four entries.
    /// </summary>
    private void PlayCauldronSteam()
    {
        Chemist_SFX.PLAY_SFX_UI(cauldronShakeSFX);

        cauldronSteamStartFXList[steamCnt].gameObject.SetActive(true);
        cauldronSteamStartFXList[steamCnt].PlayStartingAtFrame(0, true, false, LoopType.repeat);
        steamCnt++;

        if (steamCnt >= 4)
            steamCnt = 0;
    }

    /// <summary>
    /// Reached when the limiter countdown finishes. It enters SHAKE like the lid-close path, but
    /// without the boiling sound.
    /// </summary>
    private void CauldronOn(object s, EventArgs e)
    {
        animationState = CauldronState.SHAKE;
        cauldronShakeFX.SetShake();
        timeElapsed = 0;

        if (OnLidCloseComplete != null)
            OnLidCloseComplete(this, EventArgs.Empty);
    }

    /// <summary>
    /// Starts the limiter countdown. CauldronOn then takes over through OnLimiterAnimComplete.
    /// </summary>
    private void CauldronLidCloseComplete(BaseAnimator _animator)
    {
        cauldronLimiter.LimiterAnimPlay();
    }

    private void CauldronLidOpenComplete(BaseAnimator _animator)
    {
    }

    #region Getter
    public PotionCraftCauldronLimiter GetCauldronLimiter { get { return cauldronLimiter; } }
    #endregion
}
