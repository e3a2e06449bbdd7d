using UnityEngine;

public class QuestListButton : JournalListButton
{
    [SerializeField] GameObject targetIcon = null;

    bool _isTarget;

    //the quest tracked on the HUD
    public bool isTarget
    {
        get { return _isTarget; }
        set
        {
            _isTarget = value;
            targetIcon.SetActive(value);
        }
    }

    //the quest is blocked, the button can not be executed
    public bool isUnable
    {
        set
        {
            _buttonActive = !value;
            buttonTxt.color = value ? StaticParameter.DISABLE_UI_COLOR : StaticParameter.DEFAULT_COLOR;
        }
    }
}
