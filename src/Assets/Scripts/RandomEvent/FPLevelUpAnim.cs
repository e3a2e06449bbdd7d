/*
 * Shows an npc's new friendship level. Set fills the icon, name and level text, then Call pops the
 * panel in and raises OnFPUnlockComplete two seconds later. Hide cancels both tweens and restores
 * full scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//Friendship level up of the npc, shown after a quest complete
public class FPLevelUpAnim : MonoBehaviour
{
    private const float POP_LENGTH = 0.2f;
    private const float SHOW_DELAY = 2f;

    [SerializeField]
    private tk2dBaseSprite fpLevelIcon;
    [SerializeField]
    private TextMeshProUGUI npcNameTxt;
    [SerializeField]
    private TextMeshProUGUI fpLevelTxt;

    [SerializeField]
    private AudioEnum.SFXID levelUpSFX;

    private List<string> FP_ICON_LIST = new List<string>()
    {
        "UI_ICON_FP_LEVEL_01",
        "UI_ICON_FP_LEVEL_02",
        "UI_ICON_FP_LEVEL_03",
        "UI_ICON_FP_LEVEL_04"
    };

    public EventHandler OnFPUnlockComplete;

    public void Set(NPCEnum.NpcID _npcID, int _fpLevel)
    {
        // Level 1 maps to the first icon, and levels out of range are clamped, so level 0 gives
        // the first icon and level 6 gives the fourth.
        int _iconID = Mathf.Clamp(_fpLevel - 1, 0, FP_ICON_LIST.Count - 1);

        fpLevelIcon.SetSprite(FP_ICON_LIST[_iconID]);
        npcNameTxt.text = NPCManager.GET_NPC_DATA(_npcID).GetNPCName;
        fpLevelTxt.text = _fpLevel.ToString();
    }

    //Play the level up, OnFPUnlockComplete is called at the end
    public void Call()
    {
        gameObject.SetActive(true);
        transform.localScale = StaticParameter.VECTOR_ZERO;

        Chemist_SFX.PLAY_SFX_UI(levelUpSFX);

        LeanTween.scale(gameObject, StaticParameter.VECTOR_ONE, POP_LENGTH);
        // A 0 to 1 value tween used only as a timer; it is tied to this object so that Hide can
        // cancel the callback.
        LeanTween.value(gameObject, 0f, 1f, SHOW_DELAY).setOnComplete(() =>
        {
            if (OnFPUnlockComplete != null)
            {
                OnFPUnlockComplete(this, EventArgs.Empty);
            }
        });
    }

    public void Hide()
    {
        LeanTween.cancel(gameObject);
        // Restores the scale in case Hide cancels the pop midway.
        transform.localScale = StaticParameter.VECTOR_ONE;
        gameObject.SetActive(false);
    }
}
