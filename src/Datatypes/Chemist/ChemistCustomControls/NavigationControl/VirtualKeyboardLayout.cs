/*
 * Runs an on-screen keyboard for entering a name of up to 17 characters. Setup fills the grid rows
 * with digits, capitals, lowercase letters and an underscore, places a backspace key, and makes
 * the whole last row lead to the confirm button. Key presses append to currentName and backspace
 * removes its last character, and after each edit the label and a blinking typing cursor are
 * repositioned. Confirming commits a non-blank name as the new default and raises
 * EditNameComplete, while CancelName restores the last committed default.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TMPro;

public class VKeyboardLayout : ChemistGridUILayout
{
    // PROPERTIES
    public bool typingCursor { set {
            // The cursor is placed at the end of the text before it is shown or hidden.
            SetCursorPosition();
            _typingCursor.gameObject.SetActive(value);}
    }
    
    public string GetName {  get { return currentName; } }
    /// <summary>
    /// Cursor x used when the name is empty and there is no text width to measure.
    /// </summary>
    [SerializeField] float CURSOR_OFFSET_POS = -2f;

    [SerializeField] ChemistCustomButton confirmButton;
    [SerializeField] VKeyboardKeys backspaceButton;
    [SerializeField] ChemistPageButton leftCursorButton;
    [SerializeField] ChemistPageButton rightCursorButton;
    [SerializeField] TextMeshProUGUI textDisplay;
    [SerializeField] TextMeshProUGUI _typingCursor;
    RectTransform textRectTrans;
    List<string> characterList;
    public EventHandler EditNameComplete;
    public EventHandler EditNameWarning;

    float textCursorDelay;
    float timeElapsed;
    bool cursorOn;

    string currentName;
    string defaultName;

    /// <summary>
    /// True when the displayed text has at least one character other than a space: "  " gives false
    /// and " a" gives true.
    /// </summary>
    public bool nameConfirm
    {
        get
        {
            var _charCounter = 0;
            var _textString = textDisplay.text;

            for (int j = 0; j < _textString.Length; j++)
            {
                if (_textString.Substring(j, 1) != " ")
                {
                    _charCounter += 1;
                }
            }
            return _charCounter > 0;
        }
    }

    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();

        // The list holds 10 digits (codes from 48), then 26 capitals plus 4 EMPTY fillers (codes
        // from 65), then 26 lowercase letters plus 4 EMPTY fillers (codes from 97), then an
        // underscore, 71 entries in all. With a 10-column grid, the fillers keep digits on row 0,
        // capitals on rows 1 to 3 and lowercase on rows 4 to 6, matching the vertical bands in
        // ArrangeButtons.
        characterList = new List<string>();

        for (int c = 0; c < 10; c++)
        {
            char s;
            var character = "EMPTY";

            if (c < 10)
            {
                s = (char)(48 + c);
                character = s.ToString();
            }

            characterList.Add(character);
            
        }
        for (int c = 0; c < 30; c++)
        {
            char s;
            var character = "EMPTY";
            if (c < 26)
            {
                s = (char)(65 + c);
                character = s.ToString();
            }

            characterList.Add(character);
        }

        for (int c = 0; c < 30; c++)
        {
            char s;
            var character = "EMPTY";
            if (c < 26)
            {
                s = (char)(97 + c);
                character = s.ToString();
            }

            characterList.Add(character);

        }

        characterList.Add("_");

        var i = 0;

        // Keys are assigned row by row, skipping the last row, which belongs to confirm. EMPTY
        // entries stay subscribed to keyPress but get an empty label and are made inactive; cells
        // beyond the list are left untouched.
        for (int j = 0; j < row - 1; j++)
        {
            for (int k = 0; k < col; k++)
            {
                var currentSquare = (VKeyboardKeys)chemistButtonAr[k, j];
                if (i < characterList.Count)
                {
                    currentSquare.OnButtonExecuted += keyPress;
                    currentSquare.setCharValue(characterList[i]);
                    currentSquare.setText();
                    if (characterList[i] == "EMPTY")
                    {
                        currentSquare.setCharValue("");
                        currentSquare.setText();
                        currentSquare.buttonActive = false;
                    }
                    i++;
                }
            }
            
        }

        // The typing cursor blinks every 0.2 seconds; see ChemistLayoutUpdate.
        textCursorDelay = 0.2f;
        cursorOn = false;

        // Runs after the keys are filled, so the backspace key replaces whatever key landed at (6,
        // row - 2).
        SetBackspaceButton();

        confirmButton.OnButtonExecuted += ConfirmButtonPressed;
        // The method group resolves to the (object, EventArgs) Backspace overload, so the confirm
        // button's second action deletes the last character.
        confirmButton.OnButtonExecuted2 += Backspace;
        confirmButton.buttonActive = true;

        textDisplay.color = StaticParameter.BLUE_TEXT_COLOR;

        // Cached once; SetCursorPosition uses it to refresh the layout before measuring a
        // non-empty name.
        if (textRectTrans == null)
        {
            textRectTrans = textDisplay.GetComponent<RectTransform>();
        }
    }

    /// <summary>
    /// Sets both the committed name and the working copy, so a later CancelName returns to this
    /// value.
    /// </summary>
    public void SetDefaultName(string _name)
    {
        defaultName = _name;

        currentName      = _name;
        textDisplay.text = _name;

        SetCursorPosition();
    }

    public void CancelName()
    {
        SetDefaultName(defaultName);
    }

    /// <summary>
    /// Characters are always appended at the end. The length check allows growth up to 17
    /// characters (16 becomes 17, and 17 is refused), but the label and cursor are refreshed either
    /// way.
    /// </summary>
    void keyPress(object sender, System.EventArgs e)
    {
        var _charValue = ((VKeyboardKeys)(sender)).charValue;
        var _displayName = textDisplay.text;
        if (currentName.Length <= 16)
        {
            currentName = currentName.Insert(currentName.Length, _charValue);
        }
        textDisplay.text = currentName;

        SetCursorPosition();
    }

    /// <summary>
    /// Does nothing on an empty name and otherwise drops the last character; the event-handler
    /// overload below does the same for button callbacks.
    /// </summary>
    public void Backspace()
    {
        if(currentName.Length - 1 < 0)
        {
            return;
        }

        currentName = currentName.Remove(currentName.Length - 1, 1);
        textDisplay.text = currentName;

        SetCursorPosition();
    }

    void Backspace(object sender, System.EventArgs e)
    {
        if (currentName.Length > 0)
        {
            currentName = currentName.Remove(currentName.Length - 1, 1);
            textDisplay.text = currentName;
            SetCursorPosition();
        }
    }

    /// <summary>
    /// A blank or all-space name raises EditNameWarning and keeps the keyboard open. Otherwise the
    /// cursor is hidden, the displayed text becomes the new default, listeners are notified and the
    /// layout hides.
    /// </summary>
    void ConfirmButtonPressed(object sender, System.EventArgs e)
    {
        if(nameConfirm == false)
        {
            EditNameWarning?.Invoke(this, EventArgs.Empty);
            return;
        }

        typingCursor = false;
        SetDefaultName(textDisplay.text);
        EditNameComplete?.Invoke(this, EventArgs.Empty);

        Hide();
    }

	public override void ChemistLayoutUpdate()
	{
		base.ChemistLayoutUpdate();

		leftCursorButton.ChemistPageButtonUpdate();
		rightCursorButton.ChemistPageButtonUpdate();

        // Each time 0.2 seconds have built up, the cursor text flips between "|" and empty; the
        // timer is reset to zero, which drops any overshoot.
        timeElapsed += Time.deltaTime;

        if(timeElapsed >= textCursorDelay)
        {
            if (cursorOn)
            {
                _typingCursor.text = "|";
                cursorOn = false;
            }
            else
            {
                _typingCursor.text = "";
                cursorOn = true;
            }
            timeElapsed = 0f;
        }
    }

    /// <summary>
    /// Replaces the base layout's placement. Columns are grouped in fives, each group shifted 10
    /// units further right, and rows are banded as row 0, rows 1 to 3 and rows 4 to 6, each band
    /// shifted 10 units lower. Columns from 15 and rows from 7 keep the last offsets of 20 and -20.
    /// Example with gap g: cell (7, 2) lands at x = 7g + 10 and y = -2g - 10. The last row is not
    /// positioned.
    /// </summary>
    protected override void ArrangeButtons()
    {
        var _button = (ChemistCustomButton)null;
        var _buttonLocalPos = StaticParameter.VECTOR_ZERO;
        var offX = 0f;
        var offY = 0f;

        _buttonLocalPos.z = -10f;

        for (int _x = 0; _x < col; _x++)
        {
            if(_x < 5)
            {
                offX = 0f;
            }
            else if(_x < 10)
            {
                offX = 10f;
            }
            else if (_x < 15)
            {
                offX = 20f;
            }

            for (int _y = 0; _y < row-1; _y++)
            {
                if(_y < 1)
                {
                    offY = 0f;
                }
                else if(_y < 4)
                {
                    offY = -10f;
                }
                else if (_y < 7)
                {
                    offY = -20f;
                }

                _button = chemistButtonAr[_x, _y];

                if (_y < row-1)
                {
                    _buttonLocalPos.x = _x * gap_between_slot + offX;
                    _buttonLocalPos.y = _y * -gap_between_slot + offY;
                    _button.buttonActive = true;
                    _button.transform.localPosition = _buttonLocalPos;
                }
                else
                {
                    _button.buttonActive = false;
                }
            }
        }

        // Both container bounds are set to the container's current position.
        containerDefaultPosition = listContainer.transform.localPosition;
        containerMaxPosition     = listContainer.transform.localPosition;

        // Cells 0 to 9 of the last row all point at confirmButton, so moving into that row from
        // any of those columns selects confirm; the grid needs at least 10 columns.
        for (int reset = 0; reset < 10; reset++)
        {
            chemistButtonAr[reset, row - 1] = confirmButton;
        }

        confirmButton.buttonActive = true;
        backspaceButton.buttonActive = true;
    }

    void SetBackspaceButton()
    {
        // Overwrites a key cell. OnButtonExecuted is assigned rather than added to, so any earlier
        // handlers on the backspace key are replaced.
        chemistButtonAr[6, row - 2]  = backspaceButton;
        backspaceButton.buttonActive = true;
        backspaceButton.OnButtonExecuted = Backspace;
    }

    /// <summary>
    /// Places the cursor after the text. With an empty name it sits at CURSOR_OFFSET_POS; otherwise
    /// the layout is refreshed and it sits at half the text's preferred width minus one. Each
    /// trailing space moves the cursor 2 units right and the label 2 units left, and the label's y
    /// and z are reset to zero. Example: "AB  " with a preferred width of 41 gives cursor x = 20 +
    /// 4 = 24 and label x = -4.
    /// </summary>
    void SetCursorPosition()
    {
        var _buttonLocalPos  = StaticParameter.VECTOR_ZERO;
        var _cursorLocalPos  = _typingCursor.transform.localPosition;
        var _cursorPositionX = CURSOR_OFFSET_POS;
        var _stringLength    = textDisplay.text;

        if (currentName.Length > 0)
        {
            textRectTrans.ForceUpdateRectTransforms();
            _cursorPositionX = textDisplay.preferredWidth - 1;
        }  

        int _spaceCount     = 0;
        bool _onSpaceStreak = true;
        float _modifiedYPos = 0;

        // _spaceCount resets on every non-space, so after the loop it holds only the number of
        // trailing spaces.
        for (int j = 0; j < _stringLength.Length; j++)
        {
            if (_stringLength.Substring(j, 1) == " ")
            {
                _spaceCount += 1;
                _onSpaceStreak = true;
            }
            else
            {
                _spaceCount = 0;
                _onSpaceStreak = false;
            }
        }

        if (_onSpaceStreak)
        {
            _modifiedYPos = _spaceCount * 2f;
        }

        _cursorLocalPos.x = (_cursorPositionX/2) + _modifiedYPos;
        _buttonLocalPos.x -= _modifiedYPos;

        textDisplay.transform.localPosition = _buttonLocalPos;
        _typingCursor.transform.localPosition = _cursorLocalPos;
    }
}
