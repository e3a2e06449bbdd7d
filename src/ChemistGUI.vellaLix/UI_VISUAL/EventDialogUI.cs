/*
 * Dialog log screen. Call opens the base UI and loads the dialog list into layout 0, which
 * InitChemistCustomUI caches as an EventDialogLayout.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventDialogUI : ChemistCustomUI {
    EventDialogLayout eventDialogLayout;

    public override void InitChemistCustomUI() {
        base.InitChemistCustomUI();

        SetEventDialogLayout();
    }

    public void Call(List<DialogData> _dialogList) {
        base.Call();

        eventDialogLayout.LoadDialog(_dialogList);

        RefreshEventDialogLayout();
    }

    protected override void Remove()
    {
        base.Remove();

        // Closing waits 0.2 s through a value tween, then switches the control type to EVENT.
        LeanTween.value(0, 1, 0.2f).setOnComplete(() =>
        {
            ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.EVENT);
        });
    }

    void SetEventDialogLayout() {
        eventDialogLayout = (EventDialogLayout)GetLayoutByID(0);
    }

    void RefreshEventDialogLayout() {
        for(int i = 0; i < eventDialogLayout.row; i++)
        {
            EventDialogList _general = (EventDialogList)eventDialogLayout.GetButtonByPosition(0, i);
        }
    }
}
