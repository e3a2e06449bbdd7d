/*
 * Debug screen for playing any event. Call shows page 0, saves the player's local position and
 * hooks each button to PlayEvent. PlayEvent starts the event with ReturnHere as its callback, then
 * hides the UI and disables control. ReturnHere shows the UI again, puts the player back,
 * refreshes the field ID and gives UI control back to this screen. Changing page rehooks the
 * buttons because the layout recreates them.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventCheatUI : ChemistCustomUI
{
    private EventCheatLayout eventCheatLayout;
    private PlayerCharacter player;
    private Vector3 lastPos;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        eventCheatLayout = (EventCheatLayout)GetLayoutByID(0);
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        eventCheatLayout.SetEventList(0);

        if (player == null)
        {
            player = PlayerCharacter.Instance;
        }

        // Saved on every Call, so after an event ReturnHere puts the player back where the menu
        // was opened.
        lastPos = player.transform.localPosition;

        RefreshEventCheatLayout();
    }

    protected override void Remove()
    {
        base.Remove();


        // Once the screen is removed, input switches back to game control.
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
    }

    private void SetEventCheatLayout()
    {
    }

    private void RefreshEventCheatLayout()
    {
        for (int i = 0; i < eventCheatLayout.row; i++)
        {
            eventCheatLayout.GetButtonByPosition(0, i).OnButtonExecuted = PlayEvent;
        }
    }

    private void PlayEvent(object s, System.EventArgs e)
    {
        EventCheatList button = (EventCheatList)s;

        ChemistEventManager.PLAY_EVENT_CHEAT(button.GetEventID, ReturnHere);

        HideLayout(-1);
        DisableControl();
    }

    private void ReturnHere()
    {
        ShowLayout(-1);
        // The player is restored before the field ID is refreshed, so the region lookup uses the
        // restored position.
        player.SetPosition(lastPos);
        RegionDataManager.REFRESH_FIELD_ID(player.POSITION);
        ControllerManager.RESET_CONTROLLER();
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.UI, this);
        EnableControl();
    }

    public override void ChangeUIPage(int _pageDir)
    {
        // SetEventList recreates the buttons, so their handlers must be assigned again.
        eventCheatLayout.SetEventList(_pageDir);
        RefreshEventCheatLayout();
    }
}
