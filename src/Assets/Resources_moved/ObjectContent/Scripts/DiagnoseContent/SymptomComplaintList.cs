/*
 * One complaint row on the patient panel. Set shows the complaint text and the tick box, and marks
 * the row cured if its symptom is already in CURE state. Hide greys the row out and clears it.
 * SymptomCure plays a sound and the tick animation; an animation event reveals the tick sprite
 * partway through, and the end event raises OnChecklistAnimComplete.
 */
using System;
using UnityEngine;
using tk2dUI;
using TMPro;
using Cynobex.SpritedowAnimator;

public class SymptomComplaintList : MonoBehaviour
{
    [SerializeField] private tk2dSlicedSprite complaintBG;
    [SerializeField] private TextMeshProUGUI complaintTxt;
    [SerializeField] private GameObject checklistBox;
    [SerializeField] private GameObject checklistSprite;
    [SerializeField] private SpriteAnimator checklistAnim;
    [SerializeField] private SpriteAnimator tempAnim;

    private SymptomPointData symptomPointData;
    [HideInInspector] public bool symptomCure;
    public EventHandler OnChecklistAnimComplete;
    [SerializeField] private AudioEnum.SFXID symptomCureSFX;
    
    private void Awake() {
        // The tick sprite appears at the animation's custom event registered with 4, not when
        // playback starts.
        checklistAnim.AddCustomEvent(4).AddListener((_b) => {
            checklistSprite.SetActive(true);
        });
        
        checklistAnim.AddCustomEventAtEnd().AddListener((_b) => {
            OnChecklistAnimComplete?.Invoke(this, EventArgs.Empty);
        });
    }
    
    public void Set(SymptomPointData _symptomPointData) {
        gameObject.SetActive(true);
        
        complaintTxt.text = _symptomPointData.GetComplaintText;
        symptomPointData = _symptomPointData;
        
        complaintBG.color = StaticParameter.DEFAULT_COLOR;
        checklistBox.SetActive(true);

        bool _cure = _symptomPointData.symptomState == DiseaseEnum.SymptomState.CURE;
        checklistSprite.SetActive(_cure);

        symptomCure = _cure;
    }
    
    public void Hide() {
        complaintBG.color = StaticParameter.DISABLE_UI_COLOR;
        checklistSprite.SetActive(false);
        checklistBox.SetActive(false);
        complaintTxt.text = "";
        // Clearing the flag keeps hidden rows out of NpcDiseaseInfo's cured count.
        symptomCure = false;
    }

    public void SymptomCure() {
        Chemist_SFX.PLAY_SFX_UI(symptomCureSFX);
        checklistAnim.PlayStartingAtTime(0, true);
        // The flag is set at once, before the animation has shown the tick.
        symptomCure = true;
    }
    
    public SymptomPointData GetSymptomPointData => symptomPointData;
}
