/*
 * Writes a monster requirement's target count and current kill count into their text meshes; for
 * example, 2 of 5 kills writes 5 and 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestMonsterRequirement : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh requirementCntText;
    [SerializeField]
    private tk2dTextMesh killCountText;
    [SerializeField]
    private Image enemySprite;
    public void Set(MonsterEnum.MonsterID _enemyID, int killCnt, int targetCnt)
    {
        requirementCntText.text = targetCnt.ToString();
        killCountText.text = killCnt.ToString();
    }
}
