/*
 * Animates one symptom checklist row through a small state machine that advances only while
 * isActive is set and the owner calls DiagnoseSymtompBoxUpdate each frame. Set with an index fills
 * in the localized text and starts a slide-in delayed by 0.02s per index. ChecklistOnBox starts a
 * flash that fades a bright overlay in, shows the check icon, and fades the overlay out. The
 * states share timeElapsed, stateLength and delay, so starting one animation restarts these
 * timers.
 */
using UnityEngine;

using TMPro;

public class DiagnoseSymtompBox : MonoBehaviour
{
    private enum SymtompBoxState
    {
        NONE = 0,
        SLIDE_IN = 1,
        BRIGHT_IN = 2,
        BRIGHT_OUT = 3
    }

    [SerializeField] private GameObject contentContainer;

    [SerializeField] private TextMeshProUGUI symptompText;
    
    [SerializeField] private tk2dBaseSprite checklistIcon;
    [SerializeField] private tk2dBaseSprite checklistBox;

    [SerializeField] private tk2dBaseSprite brightSprite;
    
    private SymtompBoxState animationState;

    /// <summary>
    /// Seconds into the current state; the easing input is capped at stateLength.
    /// </summary>
    private float timeElapsed;
    private float stateLength;
    private float delay;
    
    /// <summary>
    /// Working copies of the container position and overlay colour, cached in Awake so the parts
    /// left untouched keep their starting values.
    /// </summary>
    private Vector3 modifyPosition;
    private Color modifyColor;

    [HideInInspector]public bool isActive;

    private SymptomDataSO symtompData;

    private void Awake()
    {
        animationState = SymtompBoxState.NONE;
        
        timeElapsed = 0;
        stateLength = 0.1f;

        modifyPosition = contentContainer.transform.localPosition;
        modifyColor = brightSprite.color;
    }

    /// <summary>
    /// Stores the data only, without changing text or animation.
    /// </summary>
    public void Set(SymptomDataSO _symtompData)
    {
        symtompData = _symtompData;
    }

    public void Set(SymptomDataSO _symtompData, int _index)
    {
        checklistBox.gameObject.SetActive(false);
        checklistIcon.gameObject.SetActive(false);
        
        symtompData = _symtompData;
        
        // The localization key is "Symptom/" followed by the symptom ID.
        symptompText.text = I2.Loc.LocalizationManager.GetTranslation("Symptom/" + _symtompData.symptomID);
        
        checklistBox.gameObject.SetActive(true);
        
        isActive = true;
        
        timeElapsed = 0;
        stateLength = 0.2f;
        // Example: index 5 waits 0.1s and then slides for 0.2s.
        delay = _index * 0.02f;
        
        animationState = SymtompBoxState.SLIDE_IN;
        
        contentContainer.SetActive(true);
    }
    
    /// <summary>
    /// Hides the check icon and stops updates; the state and position stay as they were.
    /// </summary>
    public void Reset()
    {
        checklistIcon.gameObject.SetActive(false);
        
        isActive = false;    
    }
    
    public void DiagnoseSymtompBoxUpdate()
    {
        if(!isActive)
            return;
        
        // The frame whose countdown crosses zero still returns, so timing starts on the next call.
        if(delay > 0)
        {
            delay -= Time.deltaTime;

            return;
        }
            
        
        timeElapsed += Time.deltaTime;

        float t = Mathf.Min(timeElapsed, stateLength);
        
        switch(animationState)
        {
            default:
                break;
                
            case SymtompBoxState.SLIDE_IN:
                
                // x eases over stateLength; at the end it is pinned to 0 and updates stop.
                modifyPosition.x = (float)Tweening.SineEaseIn(t, 200, -200, stateLength);
                
                if(timeElapsed >= stateLength)
                {
                    modifyPosition.x = 0;
                    
                    animationState = SymtompBoxState.NONE;
                    
                    isActive = false;
                }
                contentContainer.transform.localPosition = modifyPosition;
                
                break;

            case SymtompBoxState.BRIGHT_IN:
                modifyColor.a = (float)Tweening.CubicEaseIn(t, 0, 1, stateLength);
                  
                // At the end the row returns to the zero position, the check icon turns on and a
                // fresh 0.1s fade-out begins.
                if(timeElapsed >= stateLength)
                {
                    contentContainer.transform.localPosition = StaticParameter.VECTOR_ZERO;

                    contentContainer.SetActive(true);
                    checklistIcon.gameObject.SetActive(true);

                    modifyColor.a = 1;
                    timeElapsed = 0;
                    stateLength = 0.1f;
                    
                    animationState = SymtompBoxState.BRIGHT_OUT;
                }
                brightSprite.color = modifyColor;
                
                break;
                
            case SymtompBoxState.BRIGHT_OUT:
                modifyColor.a = (float)Tweening.CubicEaseOut(t, 1, -1, stateLength);
                
                // isActive stays true after the flash, so later calls fall to the default case and
                // do nothing until a new animation starts.
                if(timeElapsed >= stateLength)
                {
                    contentContainer.SetActive(true);
                    modifyColor.a = 0;
                    timeElapsed = 0;
                    stateLength = 0.1f;
                    
                    animationState = SymtompBoxState.NONE;
                }
                brightSprite.color = modifyColor;

                break;
        }
    }

    public void ChecklistOnBox(bool withAnimation = true)
    {
        if(withAnimation)
        {
            timeElapsed = 0;
            stateLength = 0.1f;
            delay = 0;
            
            isActive = true;
            
            animationState = SymtompBoxState.BRIGHT_IN;
        }
        else
        {
            // Without animation the icon just appears, with no overlay flash.
            checklistIcon.gameObject.SetActive(true);
        }

    }
    
    #region PROPERTIES

    public SymptomDataSO GetSymtompData
    {
        get{return symtompData;}
    }
    
    #endregion

}
