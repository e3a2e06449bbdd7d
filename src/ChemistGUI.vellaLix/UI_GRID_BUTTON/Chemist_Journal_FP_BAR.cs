/*
 * Drives a tk2d mask over a 50-wide bar so the shown fill follows a percentage, with a glow and a
 * padlock icon for the full state. Set tweens the mask width from its current value to the target
 * after a 0.5 s delay, then hides the object about a second after the tween ends. REFRESH sets the
 * target width at once. Awake hides the object, so Set is what shows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FPLevelInfoDogie : MonoBehaviour
{
    const float BAR_WIDTH = 50;

    [SerializeField] tk2dUIMask mask = default;
    [SerializeField] tk2dBaseSprite barBrightFX = default;
    [SerializeField] tk2dBaseSprite padlockIcon = default;

    List<tk2dBaseSprite> spriteList = null;

    //custom event
    public EventHandler OnBarFillComplete;


    void Awake()
    {
        spriteList = new List<tk2dBaseSprite>();

        tk2dBaseSprite[] _spriteCache = this.GetComponentsInChildren<tk2dBaseSprite>(true);

        for(int i = 0; i < _spriteCache.Length; i++)
        {
            spriteList.Add(_spriteCache[i]);
        }

        this.gameObject.SetActive(false);
    }

    public void Set(float _fpPercentage)
    {
        this.gameObject.SetActive(true);

        barBrightFX.gameObject.SetActive(false);
        padlockIcon.gameObject.SetActive(false);

        float _barLength = 0.15f;
        Vector2 _maskCache = mask.size;

        // A mask width that floors to 0 or less means the bar is already full. Only the padlock
        // shows, and a one-second value tween serves as a timer before the object hides.
        if(Mathf.FloorToInt(_maskCache.x) <= 0)//BAR_WIDTH_EMPTY
        {
            //call animation full bar
            barBrightFX.gameObject.SetActive(false);
            padlockIcon.gameObject.SetActive(true);

            LeanTween.value(this.gameObject, 0.0f, 1.0f, 1).
            setOnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });

            return;
        }

        float _fromValue = _maskCache.x;
        // The mask covers the unfilled part, so the target width is 50 × (1 − percentage). For 0.6
        // that is 50 − 30 = 20.
        float _toValue = BAR_WIDTH - BAR_WIDTH * _fpPercentage;

        LeanTween.value(this.gameObject, _fromValue, _toValue, _barLength).setDelay(0.5f)
            .setOnUpdate((float value) =>
            {
                // _maskCache is a local copy of the struct, so each update writes it back to
                // mask.size and rebuilds the mask.
                _maskCache.x = value;

                // Reaching 0 clamps the width, cancels this object's tweens and hands the ending
                // to PlayFPFullAnim, which schedules its own hide.
                if(_maskCache.x <= 0)
                {
                    _maskCache.x = 0;
                    LeanTween.cancel(this.gameObject);
                    
                    //call fp full anim
                    PlayFPFullAnim();
                }

                mask.size = _maskCache;
                mask.Build();
            })
            .setOnComplete(() =>
            {
                LeanTween.value(this.gameObject, 0.0f, 1.0f, 1).
                    setOnComplete(() => 
                    {
                        this.gameObject.SetActive(false);
                    });
            });
    }

    //fp full effect
    void PlayFPFullAnim()
    {
        // The glow fades in over 0.2 s and fades out from 0.3 s to 0.5 s. Then the padlock shows,
        // and the object hides a second later.
        Color _color = StaticParameter.DEFAULT_COLOR;
        _color.a = 0;

        barBrightFX.color = _color;

        barBrightFX.gameObject.SetActive(true);
        padlockIcon.gameObject.SetActive(false);

        LeanTween.value(0, 1, 0.2f)
            .setOnUpdate((float _a) =>
            {
                _color.a = _a;
                barBrightFX.color = _color;
            });

        //fade out
        LeanTween.value(1, 0, 0.2f).setDelay(0.3f)
            .setOnUpdate((float _a) =>
            {
                _color.a = _a;
                barBrightFX.color = _color;
            })
            .setOnComplete(() =>
            {
                padlockIcon.gameObject.SetActive(true);

                LeanTween.value(this.gameObject, 0.0f, 1.0f, 1)
                    .setOnComplete(() =>
                    {
                        this.gameObject.SetActive(false);
                    });
            });
    }

    public void REFRESH(float _fpPercentage)
    {
        // Uses the same width formula as Set, applied at once without animation or activation.
        float _fpBarWidth = BAR_WIDTH - BAR_WIDTH * _fpPercentage;

        Vector2 _maskCache = mask.size;
        _maskCache.x = _fpBarWidth;

        mask.size = _maskCache;

        mask.Build();
    }
}
