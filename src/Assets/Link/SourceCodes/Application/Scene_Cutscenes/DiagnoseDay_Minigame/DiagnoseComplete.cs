/*
 * Shows the end-of-diagnosis result panel. Call fills in the quest name, NPC portrait and
 * satisfaction arrow, and then AnimationPlay runs a chain of timed LeanTween fades that ends with
 * a result sound and OnAnimComplete. Awake keeps the panel off screen and transparent until Call
 * moves it to DEST_POSITION. The stamp animation plays its own sound through an event on frame 21.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using System;
using Cynobex.SpritedowAnimator;

public class DiagnoseComplete : MonoBehaviour
{
    [SerializeField] private Vector3 APPEAR_POSITION;
    [SerializeField] private Vector3 DEST_POSITION;
    [SerializeField] private GameObject frameContainer;
    [SerializeField] private TextMeshProUGUI questNameTxt;
    [SerializeField] private TextMeshProUGUI questTxt;
    [SerializeField] private tk2dBaseSprite dividerSprite;
    [SerializeField] private List<tk2dBaseSprite> frameList;
    [SerializeField] private SpriteRenderer stampSprite;
    [SerializeField] private SpriteAnimator questStampAnim;
    
    /// <summary>
    /// Seconds from the start of AnimationPlay before the text fades out and the result appears;
    /// below 0.6 this fade-out overlaps the text fade-in.
    /// </summary>
    [SerializeField] private float delay;

    [SerializeField] private AudioEnum.SFXID diagnoseCompleteSFX;
    [SerializeField] private AudioEnum.SFXID diagnoseResultGoodSFX;
    [SerializeField] private AudioEnum.SFXID diagnoseResultBadSFX;

    [SerializeField] private AudioEnum.SFXID stampSFX;
    
    [SerializeField] private Image npcImage;
    [SerializeField] private GameObject npcSatisfactionContainer;
    [SerializeField] private GameObject satisfactionArrow;
    /// <summary>
    /// Stored by Call and read when the animation ends, to pick the good or bad sound.
    /// </summary>
    private float satisfactionLevel;
    
    private readonly float NPC_POTRAIT_SCALE = 2f;
    /// <summary>
    /// Arrow x offset for a level of 1; SetSatisfactionArrow scales it linearly.
    /// </summary>
    private readonly float SATISFY_LEVEL_WIDTH = 138f;
    public EventHandler OnAnimComplete;
    
    private void Awake()
    {
        gameObject.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        
        SetFrameAlpha(0f);
        SetTextAlpha(0f);

        // The stamp sound is tied to frame 21 of the stamp animation rather than to a timer.
        questStampAnim.AddCustomEvent(21).AddListener((_b) =>
        {
            Chemist_SFX.PLAY_SFX_UI(stampSFX);
        });
        
        questStampAnim.gameObject.SetActive(false);

    }

    public void Call(string _questName, NPCEnum.NpcID _npcID, float _satisfactionLevel)
    {
        Chemist_SFX.PLAY_SFX_UI(diagnoseCompleteSFX);

        npcSatisfactionContainer.SetActive(false);
        satisfactionLevel = _satisfactionLevel;
        gameObject.transform.localPosition = DEST_POSITION;
        
        questNameTxt.text = _questName;

        // NONE leaves whatever portrait the image already holds.
        if (_npcID != NPCEnum.NpcID.NONE)
            PotraitDataManager.SET_POTRAIT(npcImage, _npcID, NPC_POTRAIT_SCALE);
        
        SetSatisfactionArrow(_satisfactionLevel);
        
        AnimationPlay();
    }

    /// <summary>
    /// Resets every element to hidden first, so a repeated Call starts the sequence from the same
    /// state.
    /// </summary>
    private void AnimationPlay()
    {
        Color i = npcImage.color;
        i.a = 0f;
        npcImage.color = i;
        
        SetFrameAlpha(0f);
        SetTextAlpha(0f);
        questStampAnim.gameObject.SetActive(false);
        gameObject.SetActive(true);
        
        // The frame rises 5 units to y 0 over 0.2s.
        Vector3 p = StaticParameter.VECTOR_ZERO;
        p.y = -5f;
        frameContainer.transform.localPosition = p;
        LeanTween.moveLocalY(frameContainer, 0, 0.2f);

        // The frame stops at 200/255, about 0.78 alpha, so it stays partly transparent; the
        // portrait fades fully in alongside it.
        LeanTween.value(0f, 200f / 255f, 0.2f).setOnUpdate((float _a) =>
        {
            SetFrameAlpha(_a);
        });
        LeanTween.value(0f, 1f, 0.2f).setOnUpdate((float _a) =>
        {
            i = npcImage.color;
            i.a = _a;
            npcImage.color = i;
        });
        // Text fades in from 0.4s to 0.6s; the stamp appears when a 0.1s wait ends at 0.7s.
        LeanTween.value(0f, 1f, 0.2f).setDelay(0.4f).setOnUpdate((float _a) =>
        {
            SetTextAlpha(_a);
        });
        LeanTween.value(0f, 1f, 0.1f).setDelay(0.6f).setOnComplete(() =>
        {
            questStampAnim.gameObject.SetActive(true);
            questStampAnim.PlayStartingAtFrame(0, true, false, LoopType.repeat);

        });
        LeanTween.value(1f, 0f, 0.2f).setDelay(delay).setOnUpdate((float _a) =>
        {
            SetTextAlpha(_a);

        }).setOnComplete(() =>
        {
            npcSatisfactionContainer.SetActive(true);
            
            // Levels above 0.3 count as good; exactly 0.3 plays the bad sound.
            if(satisfactionLevel > 0.3f)
            {
                Chemist_SFX.PLAY_SFX_UI(diagnoseResultGoodSFX);
            }
            else
            {
                Chemist_SFX.PLAY_SFX_UI(diagnoseResultBadSFX);                
            }

            OnAnimComplete?.Invoke(this, EventArgs.Empty);
        });
    }
    
    /// <summary>
    /// Only alpha changes; each frame keeps its own RGB.
    /// </summary>
    private void SetFrameAlpha(float _a)
    {
        Color c = StaticParameter.DEFAULT_COLOR;
        
        for(int i = 0; i < frameList.Count; i++)
        {
            c = frameList[i].color;
            c.a = _a;
            frameList[i].color = c; 
        }
    }
    
    private void SetTextAlpha(float _a)
    {
        Color c = dividerSprite.color;
        c.a = _a;
        dividerSprite.color = c;
            
        c = questNameTxt.color;
        c.a = _a;
        questNameTxt.color = c;
            
        c = questTxt.color;
        c.a = _a;
        questTxt.color = c;
    }

    /// <summary>
    /// Example: a level of 0.5 puts the arrow at x 69; y and z are kept.
    /// </summary>
    private void SetSatisfactionArrow(float _level)
    {
        Vector3 p = satisfactionArrow.transform.localPosition;
        p.x = _level * SATISFY_LEVEL_WIDTH;
        
        satisfactionArrow.transform.localPosition = p;
    }
}
