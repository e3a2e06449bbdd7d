/*
 * Plays a short timed banner for a given text: the background fades to 70% opacity, the text fades
 * in while sliding right, and after two seconds both fade out while the text slides further.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapEventIntro : MonoBehaviour
{
    [SerializeField]
    tk2dBaseSprite textBG;
    [SerializeField]
    TextMeshProUGUI mapEventIntroText;

    /// <summary>
    /// Starting position saved in Awake so every Call restarts the slide from the same place.
    /// </summary>
    Vector3 textDefaultPos;

    private void Awake()
    {
        Color c = mapEventIntroText.color;
        c.a = 0;
        Color d = textBG.color;
        d.a = 0;
        mapEventIntroText.color = c;
        textBG.color = d;
        textDefaultPos = mapEventIntroText.transform.localPosition;
    }

    public void Call(string _text)
    {
        Color textColor = mapEventIntroText.color;
        textColor.a = 0;

        Color bgColor = textBG.color;
        bgColor.a = 0;

        mapEventIntroText.text = _text;
        mapEventIntroText.color = textColor;
        mapEventIntroText.transform.localPosition = textDefaultPos;

        textBG.color = bgColor;

        // Timeline: background alpha 0 to 0.7 over 0–0.2s, text to local x 10 and full alpha over
        // 0.1–0.3s, then from 2s to 2.2s both fade out as the text moves to x 20.
        LeanTween.value(0, 0.7f, 0.2f).setOnUpdate((float _a) =>
        {
            bgColor.a = _a;
            textBG.color = bgColor;
        });
        LeanTween.moveLocalX(mapEventIntroText.gameObject, 10, 0.2f).setDelay(0.1f);
        LeanTween.value(0, 1, 0.2f).setDelay(0.1f).setOnUpdate((float _a) =>
        {
            textColor.a = _a;
            mapEventIntroText.color = textColor;
        });
        LeanTween.value(0.7f, 0, 0.2f).setDelay(2f).setOnUpdate((float _a) =>
        {
            bgColor.a = _a;
            textBG.color = bgColor;
        });

        LeanTween.moveLocalX(mapEventIntroText.gameObject, 20, 0.2f).setDelay(2f);
        LeanTween.value(1, 0, 0.2f).setDelay(2f).setOnUpdate((float _a) =>
        {
            textColor.a = _a;
            mapEventIntroText.color = textColor;
        });


        Debug.Log("MAP EVENT INTRODUCTION CALL");


    }
}
