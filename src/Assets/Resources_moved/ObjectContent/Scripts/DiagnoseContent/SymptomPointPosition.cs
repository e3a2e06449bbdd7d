/*
 * Marks a slot on the body by body part and grid column and row. It sets its own tk2d sprite to
 * the icon that matches a symptom state.
 */
using UnityEngine;

public class SymptomPointPosition : MonoBehaviour {
    private const string UI_ICON_HEALTHY = "UI_DIAGNOSE_ICON_HEALTHY";
    private const string UI_ICON_SICK = "UI_DIAGNOSE_ICON_SICK";
    private const string UI_ICON_UNKNOWN = "UI_DIAGNOSE_ICON_UNDISCOVERED";
    
    public DiseaseEnum.BodyPartID bodyPartID;
    public int col;
    public int row;
    
    private tk2dSprite iconSprite;

    public void SetSymptomPointIcon(DiseaseEnum.SymptomState _symptomState) {
        // The sprite component is fetched on the first call and cached for later calls.
        if (iconSprite == null) {
            iconSprite = GetComponent<tk2dSprite>();
        }

        // States other than these three leave the sprite unchanged.
        switch (_symptomState) {
            case DiseaseEnum.SymptomState.DIAGNOSE:
                iconSprite.SetSprite(UI_ICON_UNKNOWN);
                break;
            case DiseaseEnum.SymptomState.SICK:
                iconSprite.SetSprite(UI_ICON_SICK);
                break;
            case DiseaseEnum.SymptomState.CURE:
                iconSprite.SetSprite(UI_ICON_HEALTHY);
                break;
        }
    }
}
