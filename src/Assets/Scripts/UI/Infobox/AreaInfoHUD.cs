/*
 * Displays a location-name banner that slides and fades in, stays for about two seconds, then
 * fades out and deactivates itself. Both Call overloads place it at DEST_POSITION, set the name
 * text (directly or from a localized key) and start AnimationPlay. AnimationPlay drives alpha
 * through SetFrameAlpha for the frame sprites and SetTextAlpha for the divider and both texts.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class AreaInfoHUD : MonoBehaviour {
    [SerializeField]
    private Vector3 APPEAR_POSITION;
    [SerializeField]
    private Vector3 DEST_POSITION;

    [SerializeField]
    private GameObject frameContainer;

    [SerializeField]
    private TextMeshProUGUI locationNameTxt;
    [SerializeField]
    private TextMeshProUGUI locationTxt;

    [SerializeField]
    private tk2dBaseSprite dividerSprite;

    [SerializeField]
    private List<tk2dBaseSprite> frameList;

    private void Start()
    {
        // Starts off screen and fully transparent until the first Call.
        transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        SetFrameAlpha(0f);
        SetTextAlpha(0f);
    }

    public void Call(string _locationName)
    {
        transform.localPosition = DEST_POSITION;
        gameObject.SetActive(true);
        locationNameTxt.text = _locationName;
        AnimationPlay();
    }

    public void Call(GlobalEnum.FieldID _areaID)
    {
        transform.localPosition = DEST_POSITION;
        gameObject.SetActive(true);
        // The localization key is "Location/" followed by the enum member name.
        locationNameTxt.text = FungsiJagat.GetLocalizeText("Location/" + _areaID.ToString());
        AnimationPlay();
    }

    private void AnimationPlay()
    {
        LeanTween.cancel(gameObject, false);
        // Both alphas are reset to 0 so a new call restarts the fade from transparent.
        SetFrameAlpha(0);
        SetTextAlpha(0);

        // The frame container starts 5 units below and rises to local Y 0 in 0.2 s.
        Vector3 _tmpInitialFramePosition = StaticParameter.VECTOR_ZERO;
        _tmpInitialFramePosition.y = -5f;
        frameContainer.transform.localPosition = _tmpInitialFramePosition;
        LeanTween.moveLocalY(frameContainer, 0f, .2f);
        // Timeline: the frame fades to 200/255 (about 0.78) over 0 to 0.2 s, the text fades in
        // over 0.4 to 0.6 s, both fade out over 2.0 to 2.2 s, then the object deactivates.
        LeanTween
            .value(0, 200f / 255, .2f)
            .setOnUpdate((_a) =>
            {
                SetFrameAlpha(_a);
            });
        LeanTween
            .value(0, 1, .2f)
            .setDelay(.4f)
            .setOnUpdate((_a) =>
            {
                SetTextAlpha(_a);
            });
        LeanTween
            .value(200f/255, 0, .2f)
            .setDelay(2f)
            .setOnUpdate((_a) =>
            {
                SetFrameAlpha(_a);
            });
        LeanTween
            .value(1, 0, .2f)
            .setDelay(2f)
            .setOnUpdate((_a) =>
            {
                SetTextAlpha(_a);
            })
            .setOnComplete(() =>
            {
                gameObject.SetActive(false);
            });
    }

    private void SetFrameAlpha(float _a)
    {
        Color _color;
        // Only alpha changes, and each sprite keeps its own RGB; an empty frameList does nothing.
        for (int i = 0; i < frameList.Count; i++)
        {
            _color = frameList[i].color;
            _color.a = _a;
            frameList[i].color = _color;
        }
    }

    private void SetTextAlpha(float _a)
    {
        // The divider sprite shares the text alpha, so it fades with the texts rather than with
        // the frame.
        Color _col = dividerSprite.color;
        _col.a = _a;
        dividerSprite.color = _col;

        _col = locationNameTxt.color;
        _col.a = _a;
        locationNameTxt.color = _col;

        _col = locationTxt.color;
        _col.a = _a;
        locationTxt.color = _col;
    }
}
