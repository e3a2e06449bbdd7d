/*
 * Shows a current value against a target in two text fields, colouring the current value red while
 * it is below the target. Init must run first: it captures the target text colour as the normal
 * colour and resets current to 0. Set and Add then update the value and redraw.
 */
using UnityEngine;
using TMPro;

public class TargetCounter : MonoBehaviour
{
    private Color defaultColor = new Color();

    [SerializeField]
    private TextMeshProUGUI currentTxt;
    [SerializeField]
    private TextMeshProUGUI targetTxt;

    private int current = 0;
    private int target = 0;
    [SerializeField]
    private bool currencyFormat = false;

    public void Init(int _target)
    {
        defaultColor = targetTxt.color;

        target = _target;
        current = 0;
        Refresh();
    }

    public void Set(int _current)
    {
        current = _current;

        Refresh();
    }

    public void Refresh()
    {
        currentTxt.color = defaultColor;
        // Example: with target 5, a current of 3 paints red, and a current of 5 or more uses the
        // default colour.
        if (current < target)
            currentTxt.color = StaticParameter.RED_TEXT_COLOR;

        if (currencyFormat)
        {
            currentTxt.text = FungsiJagat.GetMoneyString(current);
            targetTxt.text = FungsiJagat.GetMoneyString(target);
        }

        else
        {
            currentTxt.text = current.ToString();
            targetTxt.text = target.ToString();
        }
    }

    public void Add(int _value)
    {
        current += _value;

        Refresh();
    }

    #region ----- GET SET -----

    public int GetCurrent
    {
        get
        {
            return current;
        }
    }

    public int GetTarget
    {
        get
        {
            return target;
        }
    }

    public bool isTargetReach
    {
        get
        {
            // A target of 0 counts as reached straight after Init.
            return current >= target;
        }
    }

    #endregion
}
