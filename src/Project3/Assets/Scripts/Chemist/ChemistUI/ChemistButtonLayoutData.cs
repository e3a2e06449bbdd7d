/*
 * Holds a col by row grid of ChemistCustomButton taken from the Inspector rows, plus a cursor
 * position over that grid. InitChemistCustomLayout must run first: it builds chemistButtonAr and
 * collects the child renderers that SetComponentAlpha fades. The owning UI calls
 * ChemistLayoutUpdate every frame and GetButtonOnNavigate on input. Navigation moves currentCol
 * and currentRow with wrapping and gap skipping, then SetButtonCursor keeps lastHoveredButton, the
 * cursor target and each button's hover state in step. Virtual hooks such as CreateButtons,
 * ArrangeButtons and RefreshLayout let derived layouts fill or place the grid differently.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//Base of every layout inside a ChemistCustomUI : a grid of buttons that the cursor moves over
public class ChemistButtonLayoutData : MonoBehaviour
{
    /// <summary>
    /// Wraps one row in its own serializable class because Unity cannot serialize two-dimensional
    /// or jagged arrays directly.
    /// </summary>
    [Serializable]
    public class ChemistButtonLayoutRow
    {
        public ChemistCustomButton[] layoutRow;//buttons of one row, from left to right
    }

    /// <summary>
    /// If col or row is 0 or below, AssignButtonFromEditor derives it from the Inspector rows. A
    /// positive value instead crops the Inspector data to that size.
    /// </summary>
    public int col;//total column of the layout
    public int row;//total row of the layout

    [SerializeField] protected ChemistButtonLayoutRow[] buttonAr;//buttons assigned in Editor Inspector, row by row
    /// <summary>
    /// Indexed column first, which is the reverse of buttonAr[row].layoutRow[col]. Null entries are
    /// gaps that the cursor skips.
    /// </summary>
    protected ChemistCustomButton[,] chemistButtonAr;//buttons by position [col, row]

    public ChemistButtonCursor buttonCursor;//cursor showing the hovered button
    [SerializeField] protected List<ControllerEnum.LegendID> legendIDList;//control legend shown while this layout is active

    //the cursor position on the layout
    protected int currentCol;
    protected int currentRow;
    /// <summary>
    /// The one button that has received OnCursorIn. Clearing it makes the next SetButtonCursor call
    /// fire OnCursorIn again, even for the same button.
    /// </summary>
    protected ChemistCustomButton lastHoveredButton;

    //components of the layout, for changing the layout alpha
    protected List<tk2dBaseSprite> tk2dBaseSpriteList;
    protected List<tk2dTextMesh> tk2dTextMeshList;
    protected List<TextMeshProUGUI> textMeshProList;
    protected List<Image> imageList;

    //Event Handler, assigned by the ChemistCustomUI
    public EventHandler EnableControl;
    public EventHandler DisableControl;

    /// <summary>
    /// Until this runs, chemistButtonAr is null and every navigation or lookup returns null. The
    /// component pool is collected last so it sees every child of the finished layout.
    /// </summary>
    public virtual void InitChemistCustomLayout()
    {
        tk2dBaseSpriteList = new List<tk2dBaseSprite>();
        tk2dTextMeshList = new List<tk2dTextMesh>();
        textMeshProList = new List<TextMeshProUGUI>();
        imageList = new List<Image>();

        AssignButtonFromEditor();

        RefreshComponentPool();
    }

    public virtual void ChemistLayoutUpdate()
    {
        if (chemistButtonAr != null)
        {
            for (int i = 0; i < chemistButtonAr.GetLength(0); i++)
            {
                for (int j = 0; j < chemistButtonAr.GetLength(1); j++)
                {
                    // Buttons whose object is inactive in the hierarchy get no per-frame update.
                    if (chemistButtonAr[i, j] != null && chemistButtonAr[i, j].gameObject.activeInHierarchy)
                    {
                        chemistButtonAr[i, j].ChemistButtonUpdate();
                    }
                }
            }
        }

        if (buttonCursor != null && buttonCursor.gameObject.activeInHierarchy)
        {
            buttonCursor.ChemistButtonCursorUpdate();
        }
    }

    //Move the cursor by _x column and _y row, then return the button under the cursor
    public virtual ChemistCustomButton GetButtonOnNavigate(int _x, int _y)
    {
        // An empty or uninitialised grid returns null without touching the cursor.
        if (chemistButtonAr == null || col <= 0 || row <= 0) return null;

        // The moved flag becomes the sound flag. A call with (0, 0) only re-syncs the cursor to
        // the current position and plays no sound.
        bool tempMoved = _x != 0 || _y != 0;
        if (tempMoved)
        {
            MoveCursor(_x, _y);
        }

        ChemistCustomButton tempButton = GetButtonByPosition(currentCol, currentRow);

        // Re-hovering the same button is skipped so OnCursorIn does not fire again. A null
        // position leaves the previous hover in place.
        if (tempButton != null && tempButton != lastHoveredButton)
        {
            SetButtonCursor(tempButton, tempMoved);
        }

        return tempButton;
    }

    //The cursor wraps at the layout border and skips the empty places
    protected virtual void MoveCursor(int _x, int _y)
    {
        // Steps repeatedly in the same direction from a working copy. If no navigable button is
        // found within maxStep steps, currentCol and currentRow stay unchanged.
        int tempCol = currentCol;
        int tempRow = currentRow;
        // Using the larger dimension gives enough steps to cross the whole grid along either axis
        // before giving up.
        int maxStep = Mathf.Max(col, row);

        for (int i = 0; i < maxStep; i++)
        {
            tempCol = WrapPosition(tempCol + _x, col);
            tempRow = WrapPosition(tempRow + _y, row);

            if (IsNavigable(tempCol, tempRow))
            {
                currentCol = tempCol;
                currentRow = tempRow;
                return;
            }

            //vertical move to an empty place : take the nearest button on that row
            if (_x == 0)
            {
                // Only for purely vertical moves: landing on a gap picks the closest active column
                // in that row. Example: 3x3 grid at (2,0), where row 1 has only column 0. Moving
                // down, (2,1) fails, column 1 fails, column 3 is off-grid, and column 0 succeeds,
                // so the cursor goes to (0,1).
                int tempNearestCol = GetNearestColumn(tempRow, currentCol);
                if (tempNearestCol >= 0)
                {
                    currentCol = tempNearestCol;
                    currentRow = tempRow;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Any value below 0 becomes size - 1 and any value at or above size becomes 0. With size 4, -1
    /// gives 3 and 4 gives 0.
    /// </summary>
    private int WrapPosition(int _position, int _size)
    {
        if (_position < 0) return _size - 1;
        if (_position >= _size) return 0;
        return _position;
    }

    /// <summary>
    /// Off-grid positions fail because GetButtonByPosition returns null. Only the button's own
    /// activeSelf is checked, not its parents.
    /// </summary>
    private bool IsNavigable(int _col, int _row)
    {
        ChemistCustomButton tempButton = GetButtonByPosition(_col, _row);
        return tempButton != null && tempButton.gameObject.activeSelf;
    }

    private int GetNearestColumn(int _row, int _col)
    {
        // Searches outward by distance 1 to col - 1, testing left before right, so ties go left.
        // Returns -1 when the row has no active button.
        for (int i = 1; i < col; i++)
        {
            if (IsNavigable(_col - i, _row)) return _col - i;
            if (IsNavigable(_col + i, _row)) return _col + i;
        }
        return -1;
    }

    //Put the cursor on the button
    protected virtual void SetButtonCursor(ChemistCustomButton _button, bool _withSFX = false)
    {
        // The old button leaves before the new one enters, so two hover frames are never shown
        // together.
        if (lastHoveredButton != null && lastHoveredButton != _button)
        {
            lastHoveredButton.OnCursorLeave();
        }

        if (buttonCursor != null && _button != null)
        {
            buttonCursor.SetCursorTarget(_button);
        }

        // Passing the current button again only retargets the cursor. Passing null clears
        // lastHoveredButton without entering anything.
        if (_button != null && _button != lastHoveredButton)
        {
            _button.OnCursorIn(_withSFX);
        }

        lastHoveredButton = _button;
    }

    public virtual void SetLayoutColumnAndRow(int _col, int _row)
    {
        // The Max with 0 keeps the upper bound valid when col or row is 0. Example: with col 4, an
        // input of 7 clamps to column 3.
        currentCol = Mathf.Clamp(_col, 0, Mathf.Max(col - 1, 0));
        currentRow = Mathf.Clamp(_row, 0, Mathf.Max(row - 1, 0));
    }

    //Put the cursor on the button, used when coming back to this layout
    public void SetLastButton(ChemistCustomButton _button)
    {
        // Only moves the stored position, by reference match. The hover and cursor follow on the
        // next ShowCursor or navigation call. If the button is not found, the position is left as
        // it was.
        if (_button == null || chemistButtonAr == null) return;

        for (int i = 0; i < chemistButtonAr.GetLength(0); i++)
        {
            for (int j = 0; j < chemistButtonAr.GetLength(1); j++)
            {
                if (chemistButtonAr[i, j] == _button)
                {
                    currentCol = i;
                    currentRow = j;
                    return;
                }
            }
        }
    }

    public virtual void ResetLayout()
    {
        if (lastHoveredButton != null)
        {
            lastHoveredButton.OnCursorLeave();
            lastHoveredButton = null;
        }

        // Setting (0,0) first means an empty grid still ends at a defined position.
        currentCol = 0;
        currentRow = 0;
        // The default is the first non-null button scanning row 0 left to right, then row 1, and
        // so on.
        SetLastButton(GetDefaultButton);
    }

    public virtual void RefreshLayout()
    {
        if (chemistButtonAr == null) return;

        for (int i = 0; i < chemistButtonAr.GetLength(0); i++)
        {
            for (int j = 0; j < chemistButtonAr.GetLength(1); j++)
            {
                if (chemistButtonAr[i, j] != null)
                {
                    chemistButtonAr[i, j].RefreshButton();
                }
            }
        }
    }

    //Every button back to not hovered
    protected virtual void ResetButtons()
    {
        // Cleared before the loop so the next SetButtonCursor fires OnCursorIn again.
        lastHoveredButton = null;

        if (chemistButtonAr == null) return;

        for (int i = 0; i < chemistButtonAr.GetLength(0); i++)
        {
            for (int j = 0; j < chemistButtonAr.GetLength(1); j++)
            {
                if (chemistButtonAr[i, j] != null)
                {
                    chemistButtonAr[i, j].OnCursorLeave();
                    // RefreshButton runs after OnCursorLeave so each button redraws in its
                    // not-hovered state.
                    chemistButtonAr[i, j].RefreshButton();
                }
            }
        }
    }

    public virtual void OnLanguageChange()
    {
        RefreshLayout();
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        // Leaves the hovered button and hides the cursor before the object goes inactive.
        DisableLayout();
        gameObject.SetActive(false);
    }

    //The layout is not the current layout of the UI anymore
    public virtual void DisableLayout()
    {
        if (lastHoveredButton != null)
        {
            lastHoveredButton.OnCursorLeave();
            lastHoveredButton = null;
        }

        if (buttonCursor != null)
        {
            buttonCursor.Hide();
        }
    }

    //The layout is the current layout of the UI again
    public virtual void EnableLayout()
    {
        ShowCursor();
    }

    public virtual void ShowCursor()
    {
        if (buttonCursor != null)
        {
            buttonCursor.active = true;
        }

        // DisableLayout cleared lastHoveredButton, so this re-enters the stored button. The sound
        // flag defaults to false, so returning to a layout is silent.
        ChemistCustomButton tempButton = GetCurrentActiveButton;
        if (tempButton != null)
        {
            SetButtonCursor(tempButton);
        }
    }

    public virtual void HideCursor()
    {
        if (buttonCursor != null)
        {
            buttonCursor.active = false;
        }
    }

    public virtual void SetLegend()
    {
        if (UIManager.CHEMIST_LEGEND != null)
        {
            UIManager.CHEMIST_LEGEND.Set(legendIDList);
        }
    }

    public virtual void SetComponentAlpha(float _a)
    {
        // Builds the pool on demand if InitChemistCustomLayout has not run. Only components found
        // at the last refresh are faded.
        if (tk2dBaseSpriteList == null) RefreshComponentPool();

        Color tempColor;
        for (int i = 0; i < tk2dBaseSpriteList.Count; i++)
        {
            if (tk2dBaseSpriteList[i] == null) continue;
            // Copies the color and changes only its alpha, keeping the RGB. Destroyed components
            // compare equal to null in Unity and are skipped above.
            tempColor = tk2dBaseSpriteList[i].color;
            tempColor.a = _a;
            tk2dBaseSpriteList[i].color = tempColor;
        }
        for (int i = 0; i < tk2dTextMeshList.Count; i++)
        {
            if (tk2dTextMeshList[i] == null) continue;
            tempColor = tk2dTextMeshList[i].color;
            tempColor.a = _a;
            tk2dTextMeshList[i].color = tempColor;
        }
        for (int i = 0; i < textMeshProList.Count; i++)
        {
            if (textMeshProList[i] == null) continue;
            tempColor = textMeshProList[i].color;
            tempColor.a = _a;
            textMeshProList[i].color = tempColor;
        }
        for (int i = 0; i < imageList.Count; i++)
        {
            if (imageList[i] == null) continue;
            tempColor = imageList[i].color;
            tempColor.a = _a;
            imageList[i].color = tempColor;
        }
    }

    //Collect the components of the layout (after the buttons are created)
    protected virtual void RefreshComponentPool()
    {
        if (tk2dBaseSpriteList == null) tk2dBaseSpriteList = new List<tk2dBaseSprite>();
        if (tk2dTextMeshList == null) tk2dTextMeshList = new List<tk2dTextMesh>();
        if (textMeshProList == null) textMeshProList = new List<TextMeshProUGUI>();
        if (imageList == null) imageList = new List<Image>();

        tk2dBaseSpriteList.Clear();
        // Passing true includes inactive children, so hidden parts also take the alpha and appear
        // correct when shown.
        tk2dBaseSpriteList.AddRange(GetComponentsInChildren<tk2dBaseSprite>(true));
        tk2dTextMeshList.Clear();
        tk2dTextMeshList.AddRange(GetComponentsInChildren<tk2dTextMesh>(true));
        textMeshProList.Clear();
        textMeshProList.AddRange(GetComponentsInChildren<TextMeshProUGUI>(true));
        imageList.Clear();
        imageList.AddRange(GetComponentsInChildren<Image>(true));
    }

    //Create the buttons of the layout, the default layout use the buttons from Editor Inspector
    protected virtual void CreateButtons()
    {
        AssignButtonFromEditor();
    }

    protected virtual void ClearButtons()
    {
        if (lastHoveredButton != null)
        {
            lastHoveredButton.OnCursorLeave();
            lastHoveredButton = null;
        }

        // Drops the grid but keeps currentCol and currentRow, so they may point outside the next
        // grid; GetButtonByPosition then returns null.
        chemistButtonAr = null;
    }

    //Place the buttons of the layout, the default layout keeps the position from Editor Inspector
    protected virtual void ArrangeButtons()
    {
    }

    protected virtual void AssignButtonFromEditor()
    {
        // A missing Inspector array becomes empty, which makes row 0 when it is derived.
        if (buttonAr == null) buttonAr = new ChemistButtonLayoutRow[0];

        if (row <= 0)
        {
            row = buttonAr.Length;
        }
        if (col <= 0)
        {
            // col can only grow here, so it ends as the longest row. Example: rows of lengths 3
            // and 2 give col 3 and row 2, and position (2,1) stays a null gap.
            for (int j = 0; j < buttonAr.Length; j++)
            {
                if (buttonAr[j].layoutRow != null && buttonAr[j].layoutRow.Length > col)
                {
                    col = buttonAr[j].layoutRow.Length;
                }
            }
        }

        chemistButtonAr = new ChemistCustomButton[col, row];

        for (int j = 0; j < row && j < buttonAr.Length; j++)
        {
            if (buttonAr[j].layoutRow == null) continue;

            // Rows longer than col and rows beyond row are dropped.
            for (int i = 0; i < col && i < buttonAr[j].layoutRow.Length; i++)
            {
                chemistButtonAr[i, j] = buttonAr[j].layoutRow[i];
            }
        }

        // Runs after the grid is filled so derived layouts can position every assigned button.
        ArrangeButtons();
    }

    public ChemistCustomButton GetButtonByPosition(int _col, int _row)
    {
        if (chemistButtonAr == null) return null;
        // Bounds use the array's real lengths, not col and row, so bad positions return null
        // instead of throwing.
        if (_col < 0 || _col >= chemistButtonAr.GetLength(0)) return null;
        if (_row < 0 || _row >= chemistButtonAr.GetLength(1)) return null;

        return chemistButtonAr[_col, _row];
    }

    public ChemistCustomButton GetButtonByID(int _id)
    {
        if (chemistButtonAr == null) return null;

        for (int j = 0; j < chemistButtonAr.GetLength(1); j++)
        {
            for (int i = 0; i < chemistButtonAr.GetLength(0); i++)
            {
                // Scans row by row, so with duplicate ids the first one in that order wins.
                if (chemistButtonAr[i, j] != null && chemistButtonAr[i, j].id == _id)
                {
                    return chemistButtonAr[i, j];
                }
            }
        }
        return null;
    }

    public ChemistCustomButton GetDefaultButton
    {
        get
        {
            if (chemistButtonAr == null) return null;

            // Does not check whether the button is active.
            for (int j = 0; j < chemistButtonAr.GetLength(1); j++)
            {
                for (int i = 0; i < chemistButtonAr.GetLength(0); i++)
                {
                    if (chemistButtonAr[i, j] != null)
                    {
                        return chemistButtonAr[i, j];
                    }
                }
            }
            return null;
        }
    }

    public ChemistCustomButton GetCurrentActiveButton { get { return GetButtonByPosition(currentCol, currentRow); } }
    /// <summary>
    /// Returns the layout's own array, so changes made through it change the layout.
    /// </summary>
    public ChemistCustomButton[,] GetButtonPool { get { return chemistButtonAr; } }
    public int GetCurrentColumn { get { return currentCol; } }
    public int GetCurrentRow { get { return currentRow; } }
}
