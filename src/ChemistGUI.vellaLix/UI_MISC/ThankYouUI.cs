/*
 * Screen whose Call override does nothing. X closes it the way the circle button does, and square
 * opens an external web page and then closes it.
 */
using UnityEngine;

public class ThankYouUI : ChemistCustomUI
{
    public override void Call(bool _pause = true) {
        //-- disable default функция
    }

    public override void SetDefault() {
    }


    public override void OnXButtonPress() {
        base.OnCircleButtonPress();
    }

    public override void OnSquareButtonPress()
    {
        Application.OpenURL("https://discord.gg/invite-example");

        base.OnCircleButtonPress();
    }
}
