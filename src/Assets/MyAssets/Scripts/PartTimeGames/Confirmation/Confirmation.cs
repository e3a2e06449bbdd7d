/*
 * Shows a confirmation prompt for a part-time job, with text chosen by the mini-game ID. It
 * records in confirmInput which button closed the panel, so the caller can read the answer after
 * removal.
 */
using TMPro;
using UnityEngine;
using GlobalEnum;

public class PartTimeConfirmation : ChemistCustomUI
{
    /// <summary>
    /// True when the X button closed the prompt and false when the circle button did; it only means
    /// something once Remove has run.
    /// </summary>
    [HideInInspector] public bool confirmInput;
    [SerializeField] private TextMeshProUGUI partTimeInfoTxt;

    public void Call(MiniGameEnum.MiniGameID _miniGameID)
    {
        Call(true);

        // Mini-game IDs other than these three leave the text from the previous call on screen.
        switch (_miniGameID)
        {
            case MiniGameEnum.MiniGameID.MASH:
                partTimeInfoTxt.text = FungsiJagat.GetLocalizeText("Confirmation/PART_TIME_CHURCH");
                break;
            case MiniGameEnum.MiniGameID.SEPARATE:
                partTimeInfoTxt.text = FungsiJagat.GetLocalizeText("Confirmation/PART_TIME_POLICE_STATION");
                break;
            case MiniGameEnum.MiniGameID.SEQUENCE:
                partTimeInfoTxt.text = FungsiJagat.GetLocalizeText("Confirmation/PART_TIME_POST_OFFICE");
                break;
        }
    }

    public override void SetDefault()
    {

    }

    public override void OnXButtonPress()
    {
        confirmInput = true;
        Remove();
    }

    public override void OnCircleButtonPress()
    {
        confirmInput = false;
        Remove();
    }
}
