/*
 * A clickable point in a research pattern that holds a hidden correct element. Each
 * ChangeElementIcon call cycles its displayed element through elementIconIDList.
 * ResearchExperiment counts a point as solved when the cycled index equals the numeric value of
 * correctElementID and the point is not a decoy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Cynobex.SpritedowAnimator;
using InControl;

public class ResearchPoint : ChemistCustomButton
{
    private const string UNKNOWN_ICON = "UI_DIAGNOSE_ICON_UNDISCOVERED";

    [SerializeField] private tk2dSprite elementIcon;
    [SerializeField] private List<string> elementIconIDList;
    [SerializeField] private ItemEnum.ItemProps correctElementID;
    private int currentElementID;

    [SerializeField] private SpriteAnimator resonateLevel1, resonateLevel2, resonateLevel3;
    [SerializeField] private bool _isDecoy;

    /// <summary>
    /// Index 4 marks the undiscovered state that ResearchMagnifier labels with a placeholder. The
    /// icon is made fully transparent so ShowIcon can fade it in, and all resonance effects are
    /// moved off screen.
    /// </summary>
    public void ResetPoint()
    {
        currentElementID = 4;
        elementIcon.SetSprite(UNKNOWN_ICON);
        Color _color = elementIcon.color;
        _color.a = 0;
        elementIcon.color = _color;
        resonateLevel1.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        resonateLevel2.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        resonateLevel3.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
    }

    /// <summary>
    /// Fades alpha from 0 to 1 over 0.2 s, starting idx × 0.1 s later, so points appear one after
    /// another; index 3 starts at 0.3 s.
    /// </summary>
    public void ShowIcon(int _idx)
    {
        float _delay = _idx * 0.1f;

        LeanTween.value(0f, 1f, 0.2f)
            .setOnUpdate(
            (_a) =>
            {
                Color _col = elementIcon.color;
                _col.a = _a;
                elementIcon.color = _col;
            }).setDelay(_delay);
    }

    //change the graphics of the symptom point through the list of element icon
    public void ChangeElementIcon()
    {
        currentElementID++;
        if (currentElementID >= elementIconIDList.Count)
        {
            currentElementID = 0;
        }

        elementIcon.SetSprite(elementIconIDList[currentElementID]);
    }

    /// <summary>
    /// At most one resonance level is shown at a time; any level other than 1 to 3 hides them all.
    /// </summary>
    public void SetResonateLevel(int _level)
    {
        resonateLevel1.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        resonateLevel2.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        resonateLevel3.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;

        switch (_level)
        {
            default:
                break;

            case 1:
                resonateLevel1.transform.localPosition = StaticParameter.VECTOR_ZERO;
                break;

            case 2:
                resonateLevel2.transform.localPosition = StaticParameter.VECTOR_ZERO;
                break;

            case 3:
                resonateLevel3.transform.localPosition = StaticParameter.VECTOR_ZERO;
                break;
        }
    }

    public void CallResonateFX()
    {
        resonateLevel1.transform.localPosition = StaticParameter.VECTOR_ZERO;
    }

    public void RemoveResonateFX()
    {
        resonateLevel1.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
    }

    public void OnCorrectElement()
    {

    }

    public ItemEnum.ItemProps GetCorrectElementID { get { return correctElementID; } }
    public int GetCurrentElementID { get { return currentElementID; } }
    /// <summary>
    /// Compares the enum's numeric value with the list index, so the order of elementIconIDList
    /// decides which press counts as correct.
    /// </summary>
    public bool isCorrect { get { return (int)correctElementID == currentElementID && !isDecoy; } }
    public bool isDecoy { get { return _isDecoy; } }
}
