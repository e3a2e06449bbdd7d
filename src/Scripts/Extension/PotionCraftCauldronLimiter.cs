/*
 * Shows the cauldron's ingredient slots. SetLimiter fixes the capacity and locks slots beyond it,
 * and UpdateLimiter lights the filled ones. LimiterAnimPlay then switches lit slots off one by one
 * before raising OnLimiterAnimComplete, which the cauldron uses to start shaking. SetLimiter must
 * run first, since the later loops stop at the stored capacity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PotionCraftCauldronLimiter : MonoBehaviour
{
    #region Limiter Consts
    private const string LOCKED_SPRITE = "UI_POTION_CRAFT_LIMIT_LOCKED";
    private const string ACTIVE_SPRITE = "UI_POTION_CRAFT_LIMIT_01";
    #endregion

    #region Limiter Object
    [SerializeField] private List<tk2dBaseSprite> limiterList;

    private int cauldronCpy;
    private int cauldronCnt;
    #endregion

    public EventHandler OnLimiterAnimComplete;
    [SerializeField] private AudioEnum.SFXID limitOffSFX;


    /// <summary>
    /// Slots below the capacity are hidden and the rest show the locked sprite. With 5 slots and
    /// capacity 3, slots 0 to 2 are hidden and slots 3 and 4 are locked.
    /// </summary>
    public void SetLimiter(int _cpy)
    {
        for (int i = 0; i < limiterList.Count; i++)
        {
            if(i < _cpy)
            {
                limiterList[i].gameObject.SetActive(false);
            }
            else
            {
                limiterList[i].SetSprite(LOCKED_SPRITE);
                limiterList[i].gameObject.SetActive(true);
            }
        }

        cauldronCpy = _cpy;
    }

    /// <summary>
    /// Only slots below the capacity change. With capacity 3 and count 2, slots 0 and 1 light up
    /// and slot 2 hides. A count above the capacity lights just the capacity.
    /// </summary>
    public void UpdateLimiter(int _cnt)
    {
        for (int i = 0; i < cauldronCpy; i++)
        {
            if (i < _cnt)
            {
                limiterList[i].SetSprite(ACTIVE_SPRITE);
                limiterList[i].gameObject.SetActive(true);
            }
            else
            {
                limiterList[i].gameObject.SetActive(false);
            }
        }

        cauldronCnt = _cnt;
    }

    /// <summary>
    /// Recursive: every 0.1 s it hides the highest lit slot and lowers the count. A count of 3
    /// hides slots 2, 1 and 0 over 0.3 s, then raises the event. OnLimiterAnimComplete must be
    /// assigned before this runs.
    /// </summary>
    public void LimiterAnimPlay()
    {
        if (cauldronCnt <= 0)
        {
            OnLimiterAnimComplete(this, EventArgs.Empty);
            return;
        }

        LeanTween.value(0,1, 0.1f).setOnComplete(() =>
        {
            Chemist_SFX.PLAY_SFX_UI(limitOffSFX);
            limiterList[cauldronCnt - 1].gameObject.SetActive(false);
            cauldronCnt--;
            LimiterAnimPlay();
        });
        
    }

    /// <summary>
    /// Hides slots below the capacity. Locked slots and the stored count stay as they are.
    /// </summary>
    public void LimiterReset()
    {
        for (int i = 0; i < cauldronCpy; i++)
        {
            limiterList[i].gameObject.SetActive(false);

        }
    }

    public void SetCauldronInfo()
    {
    }

    #region Getter
    public bool visible
    {
        set
        {
            this.gameObject.SetActive(value);
        }
    }
    #endregion
}
