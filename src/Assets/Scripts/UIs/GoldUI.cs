/*
 * Counts the displayed gold up toward newly added gold over several calls to GoldUIUpdate instead
 * of jumping there. AddGold queues an amount and sets a step size, and each GoldUIUpdate adds one
 * step until the queued total is reached.
 */
using UnityEngine;

public class GoldUI : MonoBehaviour
{
    enum GoldUIState { NONE, GOLD_INCREASE };

    [SerializeField] tk2dTextMesh goldText;
    GoldUIState animationState;

    int currentGold;
    int totalGoldReceive;
    int goldReceive;
    int goldIncreament;

    float timeElapsed;

    public System.EventHandler OnTimeOut;

    public bool isActive;

    void Awake()
    {
        currentGold = PlayerData.GetGold;
        goldText.text = FungsiJagat.GetMoneyString(currentGold);
    }

    public void GoldUIUpdate()
    {
        if (!isActive)
            return;

        timeElapsed += Time.deltaTime;

        switch (animationState)
        { 
            case GoldUIState.GOLD_INCREASE:
                goldReceive += goldIncreament;
                if (goldReceive >= totalGoldReceive)
                {
                    // Trims the final step so the total lands exactly: 100 queued at step 7
                    // reaches 105, so the last step becomes 7 - 5 = 2.
                    goldIncreament -= goldReceive - totalGoldReceive;

                    totalGoldReceive = 0;
                    goldReceive = 0;

                    isActive = false;
                    animationState = GoldUIState.NONE;
                }

                currentGold += goldIncreament;
                goldText.text = FungsiJagat.GetMoneyString(currentGold);

                break;
            default:
                break;
        }
    }

    public void AddGold(int _gold)
    {
        totalGoldReceive += _gold;
        if (_gold < 0)
            _gold = 0;

        // The step is about a fifteenth of the queued total and at least 1; for example, adding
        // 150 gives steps of 10 and finishes in 15 updates.
        goldIncreament = Mathf.Max(1, Mathf.RoundToInt(totalGoldReceive / 15.0f));

        isActive = true;
        timeElapsed = 0.0f;
        animationState = GoldUIState.GOLD_INCREASE;
    }
}
