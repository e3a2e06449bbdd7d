/*
 * Shows a quest popup. Call fills in the name and the requirement lines, then fades in every text
 * and tk2d sprite under this object while sliding it up into place. It holds the popup for
 * SHOW_DELAY, fades it out, and finally hides it and raises OnQuestUpdateComplete. Init runs once
 * and caches the resting position and the child components, and the alpha loop uses only that
 * cache. A new Call cancels any running tweens and starts again.
 */
using System;
using UnityEngine;
using TMPro;

public class QuestUpdateInfoUINew : MonoBehaviour
{
    private const float FADE_LENGTH = 0.15f;
    /// <summary>
    /// Seconds the popup stays fully visible before it fades out.
    /// </summary>
    private const float SHOW_DELAY = 2f;
    private const float MOVE_OFFSET = 10f;

    [SerializeField]
    private TextMeshProUGUI questNameTxt;
    [SerializeField]
    private TextMeshProUGUI questInfoTxt;

    private Vector3 defaultPosition;
    private Vector3 modifyPosition;
    private bool isInit;

    private TextMeshProUGUI[] textMeshComponentAr;
    private tk2dBaseSprite[] tk2dBaseSpriteComponentAr;

    public EventHandler OnQuestUpdateComplete;

    private void Init()
    {
        if (isInit) return;

        isInit = true;
        defaultPosition = transform.localPosition;
        // Passing true also collects inactive children, so parts that start hidden still get
        // faded.
        textMeshComponentAr = GetComponentsInChildren<TextMeshProUGUI>(true);
        tk2dBaseSpriteComponentAr = GetComponentsInChildren<tk2dBaseSprite>(true);
    }

    //Show the name and the requirement of the quest, then fade out
    public void Call(QuestData _data)
    {
        Init();

        // Both tweens are registered on this object, so cancelling here also stops a pending
        // fade-out that would otherwise hide the new popup.
        LeanTween.cancel(gameObject);

        questNameTxt.text = _data.GetQuestName;
        // Each requirement string goes on its own line.
        questInfoTxt.text = string.Join("\n", _data.questRequirementText);

        gameObject.SetActive(true);
        // Alpha is set to 0 before the first frame so the new text does not flash at full opacity.
        SetComponentAlpha(0f);

        modifyPosition = defaultPosition;

        LeanTween.value(gameObject, 0f, 1f, FADE_LENGTH).setOnUpdate((float _a) =>
        {
            SetComponentAlpha(_a);
            // Example: at _a = 0.5 the popup sits 5 units below its resting y, and at 1 it is back
            // at defaultPosition.
            modifyPosition.y = defaultPosition.y - MOVE_OFFSET * (1f - _a);
            transform.localPosition = modifyPosition;
        }).setOnComplete(() =>
        {
            LeanTween.value(gameObject, 1f, 0f, FADE_LENGTH).setDelay(SHOW_DELAY).setOnUpdate((float _a) =>
            {
                SetComponentAlpha(_a);
            }).setOnComplete(Remove);
        });
    }

    private void Remove()
    {
        transform.localPosition = defaultPosition;
        gameObject.SetActive(false);

        if (OnQuestUpdateComplete != null)
        {
            OnQuestUpdateComplete(this, EventArgs.Empty);
        }
    }

    private void SetComponentAlpha(float _a)
    {
        Color _color;
        for (int i = 0; i < textMeshComponentAr.Length; i++)
        {
            _color = textMeshComponentAr[i].color;
            _color.a = _a;
            textMeshComponentAr[i].color = _color;
        }
        for (int i = 0; i < tk2dBaseSpriteComponentAr.Length; i++)
        {
            _color = tk2dBaseSpriteComponentAr[i].color;
            _color.a = _a;
            tk2dBaseSpriteComponentAr[i].color = _color;
        }
    }
}
