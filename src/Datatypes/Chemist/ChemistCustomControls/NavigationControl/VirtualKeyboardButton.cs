/*
 * A virtual keyboard key that shows its character in a TextMeshPro label and recolors that label
 * while the cursor hovers over it.
 */
using UnityEngine;
using TMPro;

public class VKeyboardKeys : ChemistCustomButton
{
    public string charValue;

    [SerializeField] TextMeshProUGUI targetText;
    Color defaultColor;
    Color hoveredColor;

    void Awake()
    {
        // The label's starting color is saved so OnCursorLeave can restore it; the hover color
        // comes from StaticParameter.
        defaultColor = targetText.color;
        hoveredColor = StaticParameter.DEFAULT_COLOR;
    }

    public void setCharValue(string s)
    {
        charValue = s;
        targetText.text = charValue;    
    }

    public string getCharValue()
    {
        return charValue;
    }

    /// <summary>
    /// Reapplies charValue to the label when the base button initializes.
    /// </summary>
    protected override void InitChemistButton()
    {
        base.InitChemistButton();
        targetText.text = charValue;
    }

    public void setText()
    {
        targetText.text = charValue;
    }

    public override void OnCursorIn(bool withSFX = true)
    {
        base.OnCursorIn(withSFX);
        targetText.color = hoveredColor;
    }

    public override void OnCursorLeave()
    {
        base.OnCursorLeave();
        targetText.color = defaultColor;
    }
}
