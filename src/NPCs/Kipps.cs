/*
 * Adds seat and pose adjustments to a standard NPC, plus a bubble font style used during one
 * event. ACTION2 hides the shadow if it is showing. Each time the action changes, the current
 * animation picks one of three serialized offsets to add to POSITION. The bubble font turns italic
 * when the character joins the EVENT_KIPPS_INTRODUCTION event, and OnEventEnd sets it back to
 * normal.
 */
using UnityEngine;
using NPCEnum;
using GlobalEnum;

public class Kipps : NPC
{
    [SerializeField]
    Vector3 offsetSit, offsetSitAction, offsetGrooming;

    protected override void RunAction(NPCPlanType _planType)
    {
        base.RunAction(_planType);
        if (_planType == NPCPlanType.ACTION2 && npcShadow.activeSelf)
            npcShadow.SetActive(false);
    }

    protected override void OnActionChange()
    {
        base.OnActionChange();

        switch (characterAnimation.CurrentAnimation)
        {
            case TypeAnimation.ACTION5:
                // The offset is added each time this runs with a matching animation, not set as an
                // absolute position.
                POSITION += offsetGrooming;
                break;
            case TypeAnimation.Sit:
                POSITION += offsetSit;
                break;
            case TypeAnimation.ACTION2:
                POSITION += offsetSitAction;
                break;
        }
    }

    public override void SetCharacterOnEvent(bool _isDynamic)
    {
        base.SetCharacterOnEvent(_isDynamic);
        if (ChemistEventPlayer.Instance.GetEventID == ChemistEventEnum.ChemistEventID.EVENT_KIPPS_INTRODUCTION)
            GetNpcBubbleText.SetFontStyle(TMPro.FontStyles.Italic);
    }

    public override void OnEventEnd()
    {
        // Resets the font after every event, including events that never made it italic.
        GetNpcBubbleText.SetFontStyle(TMPro.FontStyles.Normal);
    }
}
