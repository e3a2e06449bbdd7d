/*
 * A friendship point bar drawn behind a tk2dUIMask whose width shrinks as the bar fills. A fill
 * fraction f gives a mask width of 50 - 50 * f, so 0.4 leaves 30 units and 1 leaves 0. Awake hides
 * the object, so it stays hidden until a Set overload activates it. The animated overloads tween
 * the mask after a 0.5-second delay, over 0.15 seconds for TALK or 0.3 for GIFT. They then hide
 * the object and raise OnBarFillComplete, with a glow and a padlock first when the bar becomes
 * full.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FPLevelInfo : MonoBehaviour
{
    /// <summary>
    /// The full mask width; fill fractions map linearly onto it.
    /// </summary>
    private const float BAR_WIDTH = 50;

    [SerializeField]
    private tk2dUIMask mask;
    [SerializeField]
    private tk2dBaseSprite fpLevelIcon;
    [SerializeField]
    private tk2dBaseSprite barBrightFX;
    [SerializeField]
    private tk2dBaseSprite padlockIcon;

    /// <summary>
    /// Every tk2dBaseSprite under this object, inactive ones included, gathered once in Awake.
    /// </summary>
    private List<tk2dBaseSprite> spriteList;

    
    /// <summary>
    /// Icon sprite names indexed by level minus one, so levels 1 to 4 are in range.
    /// </summary>
    private List<string> FP_ICON_LIST;

    [SerializeField]
    private AudioEnum.SFXID barIncreaseSFX;
    [SerializeField]
    private AudioEnum.SFXID barFullSFX;

    /// <summary>
    /// Raised when an animated Set finishes and the bar hides; Set(float, int) never raises it.
    /// </summary>
    public EventHandler OnBarFillComplete;

    private void Awake()
    {
        spriteList = new List<tk2dBaseSprite>();
        tk2dBaseSprite[] _spriteList = GetComponentsInChildren<tk2dBaseSprite>(true);
        for (int i = 0; i < _spriteList.Length; i++)
        {
            spriteList.Add(_spriteList[i]);
        }
        gameObject.SetActive(false);

        FP_ICON_LIST = new List<string>();
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_01");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_02");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_03");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_04");
    }

    public void Set(float _before, float _after, int _fpLevel, NPCEnum.FPIncreaseType _fpIncreaseType)
    {
        Vector2 _maskSize = mask.size;

        gameObject.SetActive(true);
        
        // Level 1 uses the first icon, and a level of 0 or above 4 throws.
        fpLevelIcon.SetSprite(FP_ICON_LIST[_fpLevel-1]);

        barBrightFX.gameObject.SetActive(false);
        padlockIcon.gameObject.SetActive(false);

        // Types other than TALK and GIFT keep 0, which makes the fill jump to its end after the
        // delay.
        float _duration = 0;
        switch (_fpIncreaseType)
        {
            case NPCEnum.FPIncreaseType.TALK:
                _duration = 0.15f;
                break;
            case NPCEnum.FPIncreaseType.GIFT:
                _duration = 0.3f;
                break;
        }

        // The mask starts at the before value; for example, _before 0.2 gives width 40.
        _maskSize.x = BAR_WIDTH - BAR_WIDTH * _before;
        mask.size = _maskSize;
        mask.Build();
        
        // Already full: there is no fill, just the padlock for 1 second, then hide and notify.
        if (_before >= 1) // full bar
        {
            padlockIcon.gameObject.SetActive(true);
            LeanTween.value(gameObject, 0, 1, 1).setOnComplete(() => {
                gameObject.SetActive(false);
                if (OnBarFillComplete != null)
                {
                    OnBarFillComplete(this, EventArgs.Empty);
                }
            });
        }
        else
        {
            float _fromX = _maskSize.x;
            // For example, before 0.2 and after 0.6 tween the mask width from 40 to 20.
            float _tillX = BAR_WIDTH - BAR_WIDTH * _after;

            // Play SFX
            LeanTween.value(0, 1, 0.1f).setDelay(0.5f).setOnComplete(() => { 
                // Starts once the 0.5-second delay and this 0.1-second tween have passed, and is
                // stopped in the fill's completion below.
                Chemist_SFX.PLAY_SFX_SAVED(barIncreaseSFX, this.gameObject);    
            });
            
            // _maskSize is captured by the lambda, so each update writes the tweened width into
            // the same copy before assigning it.
            LeanTween.value(gameObject, _fromX, _tillX, _duration).setDelay(0.5f).setOnUpdate((float value) => {
                _maskSize.x = value;
                mask.size = _maskSize;
                mask.Build();
            }).setOnComplete(() => { 
                Chemist_SFX.STOP_SFX_SAVED(barIncreaseSFX, this.gameObject);

                // Reaching full hands off to PlayFPFullAnim, which raises the event itself;
                // otherwise the bar waits 0.5 seconds, hides and notifies.
                if (_after >= 1) // full bar
                {
                    PlayFPFullAnim();
                }
                else
                {
                    LeanTween.value(gameObject, 0, 1, 0.5f).setOnComplete(() => {
                        gameObject.SetActive(false);
                        if (OnBarFillComplete != null)
                        {
                            OnBarFillComplete(this, EventArgs.Empty);
                        }
                    });
                }
            });
        }
    }

    /// <summary>
    /// A static display that sets the icon and width with no tween, sound or event; for example,
    /// 0.75 gives width 12.5.
    /// </summary>
    public void Set(float _fpPercentage, int _fpLevel)
    {
        gameObject.SetActive(true);
        fpLevelIcon.SetSprite(FP_ICON_LIST[_fpLevel-1]);

        barBrightFX.gameObject.SetActive(false);
        padlockIcon.gameObject.SetActive(false);

        Vector2 _maskSize = mask.size;
        _maskSize.x = BAR_WIDTH - BAR_WIDTH * _fpPercentage;
        mask.size = _maskSize;
        mask.Build();

        if(_fpPercentage >= 1) // full bar
        {
            barBrightFX.gameObject.SetActive(false);
            padlockIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Animates from the mask's current width instead of a given start, so a second call continues
    /// from where the first left the mask. No icon or sound is set.
    /// </summary>
    public void Set(float _fpPercentage, NPCEnum.FPIncreaseType _type)
    {
        gameObject.SetActive(true);
        barBrightFX.gameObject.SetActive(false);
        padlockIcon.gameObject.SetActive(false);

        float _duration = 0;
        switch (_type)
        {
            case NPCEnum.FPIncreaseType.TALK:
                _duration = 0.15f;
                break;
            case NPCEnum.FPIncreaseType.GIFT:
                _duration = 0.3f;
                break;
        }

        Vector2 _maskSize = mask.size;

        // At or above full it skips the fill, shows the padlock and hides after 1 second.
        if (_fpPercentage >= 1) // full bar
        {
            barBrightFX.gameObject.SetActive(false);
            padlockIcon.gameObject.SetActive(true);
            LeanTween.value(gameObject, 0, 1, 1).setOnComplete(() => {
                gameObject.SetActive(false);
                if (OnBarFillComplete != null)
                {
                    OnBarFillComplete(this, EventArgs.Empty);
                }
            });
        }
        else
        {
            float _fromX = _maskSize.x;
            float _tillX = BAR_WIDTH - BAR_WIDTH * _fpPercentage;

            LeanTween.value(gameObject, _fromX, _tillX, _duration).setDelay(0.5f).setOnUpdate((float value) => {
                _maskSize.x = value;
                mask.size = _maskSize;
                mask.Build();
            }).setOnComplete(() => {
                LeanTween.value(gameObject, 0, 1, 0.5f).setOnComplete(() => {
                    gameObject.SetActive(false);
                    if (OnBarFillComplete != null)
                    {
                        OnBarFillComplete(this, EventArgs.Empty);
                    }
                });
            });
        }
    }

    /// <summary>
    /// The glow fades in over 0.2 seconds and fades out over 0.2 seconds starting at 0.3, so it
    /// holds at full from 0.2 to 0.3. The padlock then shows for 1 second before hide and notify.
    /// </summary>
    private void PlayFPFullAnim()
    {
        // _c is captured by both tweens, and each one writes only its alpha.
        Color _c = StaticParameter.DEFAULT_COLOR;
        _c.a = 0;
        barBrightFX.color = _c;

        barBrightFX.gameObject.SetActive(true);
        padlockIcon.gameObject.SetActive(false);

        Chemist_SFX.PLAY_SFX_UI(barFullSFX);
        LeanTween.value(0, 1, 0.2f).setOnUpdate((float _a) =>
        {
            _c.a = _a;
            barBrightFX.color = _c;
        });
        LeanTween.value(1, 0, 0.2f).setDelay(0.3f).setOnUpdate((float _a) =>
        {
            _c.a = _a;
            barBrightFX.color = _c;
        })
        .setOnComplete(() =>
        {
            padlockIcon.gameObject.SetActive(true);

            LeanTween.value(gameObject, 0, 1, 1).setOnComplete(() => {
                gameObject.SetActive(false);
                if (OnBarFillComplete != null)
                {
                    OnBarFillComplete(this, EventArgs.Empty);
                }
            });
        });
    }
}
