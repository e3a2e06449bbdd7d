/*
 * Shows one NPC-talk requirement: the NPC's portrait, plus a check mark and a disabled tint once
 * the NPC has been talked to.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestNpcTalkRequirement : MonoBehaviour
{
    [SerializeField]
    private Image npcSprite;
    [SerializeField]
    private tk2dBaseSprite checkListSprite;

    public void Set(NPCEnum.NpcID _npcID, bool _check)
    {
        PotraitDataManager.SET_POTRAIT(npcSprite, _npcID, 1f);
        checkListSprite.gameObject.SetActive(_check);
        Color tempColor;
        if (_check)
        {
            tempColor = StaticParameter.DISABLE_UI_COLOR;
        }
        else
        {
            tempColor = StaticParameter.DEFAULT_COLOR;
        }
        // Keeps the portrait's current alpha so that a fade applied elsewhere is not undone.
        tempColor.a = npcSprite.color.a;
        npcSprite.color = tempColor;
    }
}
