/*
 * Draws one NPC's row in the health report. SetNpcHealth loads the NPC's data, portrait, name and
 * HP, picks an up, down or no-change animation from the sign of npcHPDecay, and positions the
 * health and decay masks from HP in icon units. ShowDecayCause can then reveal a randomly chosen
 * cause text for larger decreases.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NpcHealthInfoList : MonoBehaviour
{
    [SerializeField] private tk2dSpriteAnimator npcHealthUpdateAnim = default;

    [SerializeField] private TextMeshProUGUI npcNameText = default;
    [SerializeField] private TextMeshProUGUI decayCausedText = default;

    [SerializeField] private GameObject decayCausedObject = default;

    [SerializeField] private Image npcPotraitImage = default;

    [SerializeField] private GameObject healthMask = default;
    [SerializeField] private GameObject decayMask = default;

    private float npcHP = default;
    private float npcHPDecay = default;

    private float npcHealthAfterUpdate = default;
    private float npcHealthBeforeUpdate = default;

    public EventHandler OnDecayCauseComplete = default;

    private const float HEALTH_BAR_WIDTH = 50f;
    /// <summary>
    /// Each HP point spans 5 units, and GAP_BETWEEN_FRAME adds 4 more after every pair of points.
    /// </summary>
    private const float HEALTH_ICON_WITDH = 5f;

    private const float GAP_BETWEEN_FRAME = 4f;

    private NPCDatas npcData = default;

    public void SetNpcHealth(NPCEnum.NpcID _npcID)
    {
        npcData = NPCManager.GET_NPC_DATA(_npcID);


        PotraitDataManager.SET_POTRAIT(npcPotraitImage, _npcID, 1f);

        npcNameText.text = npcData.GetNPCName;
        npcHP = npcData.GetHealthData.npcHP;

        npcHealthUpdateAnim.gameObject.SetActive(true);

        if (npcHPDecay > 0)
        {
            npcHealthUpdateAnim.Play("NPC_HEALTH_UP_UPDATE");
        }
        else if (npcHPDecay < 0)
        {
            // The absolute value is stored back into the field, so the after-update width below
            // subtracts the size of the decrease.
            npcHPDecay = Mathf.Abs(npcHPDecay);
            npcHealthUpdateAnim.Play("NPC_HEALTH_DOWN_UPDATE");
        }
        else
        {
            npcHealthUpdateAnim.gameObject.SetActive(false);
        }

        // Widths in local units, e.g. HP 7 with decay 2 gives 35 before and 25 after.
        npcHealthBeforeUpdate = npcHP * HEALTH_ICON_WITDH;
        npcHealthAfterUpdate = (npcHP - npcHPDecay) * HEALTH_ICON_WITDH;

        SetHealthMask();
        SetDecayMask();
    }

    public void ShowDecayCause()
    {
        // Only a decay above 2 shows a cause; one of the five texts is picked with Random.Range,
        // whose int upper bound is exclusive.
        if (npcHPDecay > 2)
        {
            List<string> decayCausedList = new List<string>();
            decayCausedList.Add("Ate poisonous mushroom");
            decayCausedList.Add("Break a leg during jog");
            decayCausedList.Add("Bath with hot soup");
            decayCausedList.Add("Fell off from fence");
            decayCausedList.Add("Eat a ghost pepper");
            int randomIndex = UnityEngine.Random.Range(0, decayCausedList.Count);

            decayCausedObject.SetActive(true);
            decayCausedText.text = decayCausedList[randomIndex];
        }
        else
        {
            decayCausedObject.SetActive(false);
        }
    }

    private void SetHealthMask()
    {
        Vector3 healtBarPos = healthMask.transform.localPosition;
        // Example: HP 7 and decay 2 give 25 plus floor(5 / 2) = 2 gaps of 4, so the mask sits at x
        // = 33.
        healtBarPos.x = npcHealthAfterUpdate + (Mathf.FloorToInt((npcHP - npcHPDecay) / 2f) * GAP_BETWEEN_FRAME);
        healthMask.transform.localPosition = healtBarPos;
    }

    private void SetDecayMask()
    {
        Vector3 decayMaskPos = decayMask.transform.localPosition;

        // Below MAX_HEALTH the mask sits just after the current HP, e.g. HP 7 gives 35 + 3 × 4 =
        // 47; at or above it the mask is moved off screen.
        if (npcHP < StaticParameter.MAX_HEALTH)
        {
            decayMaskPos.x = npcHP * HEALTH_ICON_WITDH + (Mathf.FloorToInt(npcHP / 2f) * GAP_BETWEEN_FRAME);
        }
        else
        {
            decayMaskPos = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        }

        decayMask.transform.localPosition = decayMaskPos;
    }
}
