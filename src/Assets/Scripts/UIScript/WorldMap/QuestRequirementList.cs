/*
 * Places one line of quest-objective text in a stacked list and colours it when the objective is
 * complete. It also reports the text's rendered height and width so callers can place the next
 * line.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuestRequirementList : MonoBehaviour
{
    private bool objectiveComplete;
    [SerializeField]
    private TextMeshProUGUI questRequirementText;
    private Vector3 questRequirementPos;

    [SerializeField]
    private Color defaultTextColor;

    [SerializeField]
    private Color completeTextColor;

    private RectTransform textRectTrans;

    private void Awake()
    {
        textRectTrans = questRequirementText.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Each line sits 11 units below the previous one; line index 2, for example, goes to y -22.
    /// </summary>
    public void Set(bool _complete, string _text, int _textline)
    {
        int TEXT_SPACE = 11;

        gameObject.SetActive(true);
        questRequirementText.text = _text;
        questRequirementText.color = defaultTextColor;
        questRequirementPos = transform.localPosition;
        questRequirementPos.y = _textline * -TEXT_SPACE;
        objectiveComplete = _complete;

        if (objectiveComplete)
        {
            questRequirementText.color = completeTextColor;
        }

        transform.localPosition = questRequirementPos;

        // Awake only runs once the object is active in the hierarchy, so the RectTransform may
        // still be missing here if a parent is inactive.
        if (textRectTrans == null)
        {
            textRectTrans = questRequirementText.GetComponent<RectTransform>();
        }
    }

    public void SetAlpha(float _a)
    {
        Color _tempColor = questRequirementText.color;
        _tempColor.a = _a;
        questRequirementText.color = _tempColor;
    }

    /// <summary>
    /// Number of lines the text occupies: the preferred height is rounded, integer-divided by 11,
    /// and raised to at least 1. For example, a height of 30 gives 2, and a height of 4 gives 0,
    /// which becomes 1.
    /// </summary>
    public int textline
    {
        get
        {
            int TEXT_SPACE = 11;

            // Forces the layout up to date so that preferredHeight reflects the text that was just
            // set.
            textRectTrans.ForceUpdateRectTransforms();

            int _temp = (int)(float)Math.Round(questRequirementText.preferredHeight) / TEXT_SPACE;

            if (_temp <= 0)
            {
                _temp = 1;
            }

            return _temp;
        }
    }

    public int textline2
    {
        get
        {
            int _temp;

            textRectTrans.ForceUpdateRectTransforms();

            _temp = (int)(float)Math.Round(questRequirementText.preferredHeight) / 8;

            return 1;
        }
    }

    public float textWidth
    {
        get
        {
            return questRequirementText.preferredWidth;
        }
    }
}
