/*
 * Fills in and shows the end-of-game panel: a counter of score against target, plus a reward text
 * that shows a number only when the target is reached.
 */
using TMPro;
using UnityEngine;

public class PartTimeScoreBoard : MonoBehaviour
{
    [SerializeField] private TargetCounter scoreCounter;
    [SerializeField] private TextMeshProUGUI rewardTxt;
    [SerializeField] private tk2dBaseSprite rewardIcon;

    private const string REWARD_GOLD_ICON = "UI_Icon_Gold";
    private const string REWARD_WOOD_ICON = "UI_ICON_LUMBER";
    private const string REWARD_STONE_ICON = "UI_ICON_ROCK";

    public void Set(int _score, int _target, int _reward)
    {
        active = true;

        scoreCounter.Init(_target);
        scoreCounter.Set(_score);

        // Meeting the target exactly counts: with score 5, target 5 and reward 30 the text is
        // "30", while score 4 shows "-".
        if (_score >= _target)
            rewardTxt.text = string.Format("{0}", _reward);
        else
            rewardTxt.text = "-";
    }

    public bool active { set => gameObject.SetActive(value); }
}
