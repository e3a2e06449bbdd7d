/*
 * A clickable symptom marker on the body whose icon shows undiscovered, sick or healthy. Awake
 * hooks the end of the diagnose effect to show the sick icon and raise OnDiagnoseFXComplete, and
 * the end of the heal animation to switch to the healthy icon. It then hides the icon so that only
 * the symptom sign effect shows. OnDiagnoseSuccess and OnPotionApply start those animations, while
 * CheckSymptomState sets the icon directly without animating.
 */
using UnityEngine;
using tk2dUI;
using System;
using Cynobex.SpritedowAnimator;

public class SymptomPointButton : ChemistCustomButton {
    private const string UI_ICON_HEALTHY = "UI_DIAGNOSE_ICON_HEALTHY";
    private const string UI_ICON_SICK = "UI_DIAGNOSE_ICON_SICK";
    private const string UI_ICON_UNKNOWN = "UI_DIAGNOSE_ICON_UNDISCOVERED";
    
    public SymptomPointData symptomPointData;
    [SerializeField] private tk2dSprite healthIcon;
    [SerializeField] private SpriteAnimator symptomFXAnimator;
    [SerializeField] private SpriteAnimator diagnoseFX;
    [SerializeField] private SpriteAnimator symptomSignFX;

    [SerializeField] private SpriteAnimation symptomHealFX;
    [SerializeField] private SpriteAnimation symptomFailedFX;
    
    [SerializeField] private SpriteRenderer diagnoseFXSprite;
    
    public EventHandler OnPotionFXComplete;
    public EventHandler OnDiagnoseFXComplete;

    [SerializeField] private AudioEnum.SFXID bandageSFX;
    [SerializeField] private AudioEnum.SFXID cureSFX;

    private void Awake() {  
        // The icon is hidden in OnDiagnoseSuccess and only comes back as "sick" when this effect
        // finishes.
        diagnoseFX.AddCustomEventAtEnd().AddListener((_c) => {
            healthIcon.gameObject.SetActive(true);
            healthIcon.SetSprite(UI_ICON_SICK);
            
            OnDiagnoseFXComplete?.Invoke(this, EventArgs.Empty);
        });
        
        // The listener is tied to symptomHealFX, so other animations ending on this animator do
        // not swap the icon.
        symptomFXAnimator.AddCustomEventAtEnd(symptomHealFX).AddListener((_c) => {
            healthIcon.SetSprite(UI_ICON_HEALTHY);
        });

        HideSymptom();
    }

    /// <summary>
    /// Any state other than these three leaves the current sprite in place.
    /// </summary>
    public void CheckSymptomState(DiseaseEnum.SymptomState _symptomState) {
        switch (_symptomState) {
            case DiseaseEnum.SymptomState.DIAGNOSE:
                healthIcon.SetSprite(UI_ICON_UNKNOWN);
                break;
            case DiseaseEnum.SymptomState.SICK:
                healthIcon.SetSprite(UI_ICON_SICK);
                break;
            case DiseaseEnum.SymptomState.CURE:
                healthIcon.SetSprite(UI_ICON_HEALTHY);
                break;
        }
    }

    public void OnPotionApply()
    {
        // Only the icon changes, when the heal animation ends; symptomPointData.symptomState is
        // not touched here.
        symptomFXAnimator.Play(symptomHealFX, true);
    }

    public void ShowSymptom() {
        healthIcon.gameObject.SetActive(true);
        symptomSignFX.gameObject.SetActive(false);
    }
    
    public void HideSymptom() {
        healthIcon.gameObject.SetActive(false);
        symptomSignFX.gameObject.SetActive(true);
    }

    public void OnDiagnoseSuccess() {
        healthIcon.gameObject.SetActive(false);
        diagnoseFX.PlayStartingAtFrame(0, true);
        
        Chemist_SFX.PLAY_SFX_UI(bandageSFX);
    }
    
    public void SetAlpha(float _a) {
        Color _c = healthIcon.color;
        _c.a = _a;
        healthIcon.color = _c;
    }

    /// <summary>
    /// Reads the public symptomPointData field, which must be assigned before this is used.
    /// </summary>
    public DiseaseEnum.SymptomState GetSymptomState => symptomPointData.symptomState;
}
