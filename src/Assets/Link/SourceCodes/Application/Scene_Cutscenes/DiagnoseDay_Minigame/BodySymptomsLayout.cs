/*
 * Drives the body diagram of the diagnosis minigame. SlideBodyIn and SlideBodyOut tween a body
 * sprite and its background in and out, SetSymptomPoint places grid buttons over the body parts of
 * a disease, and ZoomIn and ZoomOut move and scale the body sprite. Each symptom button comes from
 * the inherited grid, found by the column and row that BodySymptomPointPosition gives for a body
 * part. The active buttons are kept in one list that other code reads through
 * GetActiveSymptomPoint. The list container is parked off screen while the body animates and then
 * restored to the position saved in InitChemistCustomLayout, so that method must run first.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using Cinemachine;
using Cinemachine.Utility;
using UnityEngine.Rendering.Universal;

public class BodySymptomsLayout : ChemistGridUILayout 
{
    /// <summary>
    /// Ratio between the zoomed-in scale of 1 and the zoomed-out scale of 0.25 set by ZoomOut;
    /// ZoomIn multiplies its offset by it.
    /// </summary>
    private const float ZOOM_FACTOR = 4;
    
    /// <summary>
    /// Added to the point passed to ZoomIn before the offset is scaled.
    /// </summary>
    [SerializeField] private Vector3 symptomContainerPos;

    /// <summary>
    /// Resting position of the list container, captured in InitChemistCustomLayout; before that
    /// call it is the zero vector.
    /// </summary>
    private Vector3 defaultPos;

    [SerializeField] private Vector3 bodyDefaultPos;
    [SerializeField] private Vector3 bodyHidePos;
    [SerializeField] private SpriteRenderer bodySprite;
    [SerializeField] private SpriteRenderer bodyBG;

    [SerializeField] private BodySymptomPointPosition bodySymptom;

    /// <summary>
    /// Stays the same list object throughout: ResetSymptomPoint clears it instead of replacing it,
    /// so references handed out by GetActiveSymptomPoint stay current.
    /// </summary>
    private List<SymptomPointButton> activeSymptomList = new List<SymptomPointButton>();

    /// <summary>
    /// Raised from tween callbacks when the matching animation ends; any of them may have no
    /// listener.
    /// </summary>
    public EventHandler OnBodyInComplete;
    public EventHandler OnSymptomFoundComplete;
    public EventHandler OnZoomInComplete;
    public EventHandler OnZoomOutComplete;
    
    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();
        
        defaultPos = listContainer.transform.localPosition;
    }

    public void SlideBodyIn()
    {
        // Hides the list container during the intro; the innermost callback returns it to
        // defaultPos.
        listContainer.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        
        // The body starts as an opaque black silhouette and the background as transparent white.
        Color alpha = new Color(0f, 0f, 0f, 1f);
        Color alpha2 = new Color(1f, 1f, 1f, 0f);
        
        bodyBG.color = alpha2;
        
        bodySprite.color = alpha;
        
        bodySprite.transform.localPosition = bodyHidePos;
        
        ResetButtons();
        
        // Timeline: the background fades in over 0.3s. The body slides in from 0.4s to 0.6s and
        // brightens from black to white from 0.7s to 0.9s. A 1s tween with no update then acts as
        // a wait, so OnBodyInComplete fires at about 1.9s.
        LeanTween.value(0f, 1f, 0.3f).setOnUpdate((float _a) =>
        {
            alpha2.a = _a;
            bodyBG.color = alpha2;
        });
        
        LeanTween.moveLocal(bodySprite.gameObject, bodyDefaultPos, 0.2f).setDelay(0.4f).setOnComplete(() =>
        {
            LeanTween.value(0f, 1f, 0.2f).setDelay(0.1f).setOnUpdate((float _a) =>
            {
                alpha.r = _a;
                alpha.g = _a;
                alpha.b = _a;
                bodySprite.color = alpha;
            }).setOnComplete(() =>
            {
                LeanTween.value(1f, 0f, 1f).setOnComplete(() =>
                {
                    listContainer.transform.localPosition = defaultPos;
                    OnBodyInComplete?.Invoke(this, EventArgs.Empty);
                });
            });
        });
    }

    public void SlideBodyOut()
    {
        Color alpha = new Color(1f, 1f, 1f, 1f);
        
        // Disables every grid button and empties the active list before the body leaves.
        ResetSymptomPoint();
        
        listContainer.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        
        LeanTween.moveLocal(bodySprite.gameObject, bodyHidePos, 0.2f);

        // The background fades from opaque white to transparent, starting after the body's 0.2s
        // slide has ended.
        LeanTween.value(1f, 0f, 0.3f).setDelay(0.3f).setOnUpdate((float _a) =>
        {
            alpha.a = _a;
            bodyBG.color = alpha;
        });
    }
    
    /// <summary>
    /// For each symptom, the body part ID is mapped to a grid cell. That cell's button takes the
    /// symptom data, moves to the marker's local position and is enabled. Two symptoms on the same
    /// body part share one button, which keeps the later data and appears twice in the active list.
    /// </summary>
    public void SetSymptomPoint(DiseaseData _diseaseData)
    {
        ResetSymptomPoint();

        List<SymptomPointData> s = _diseaseData.symptomDataList;
        
        for(int i = 0; i < s.Count; i++)
        {
            SymptomPointPosition p = bodySymptom.GetSymptomPointPosition(s[i].bodyPartID);
            SymptomPointButton b = (SymptomPointButton)GetButtonByPosition(p.col, p.row);
            
            b.symptomPointData = s[i];
            b.buttonActive = true;
            
            b.transform.localPosition = p.transform.localPosition;
            b.gameObject.SetActive(true);
            
            activeSymptomList.Add(b);
        }
        
        // Visibility and symptom state are applied in a second pass.
        UpdateSymptomPoint(_diseaseData);
    }

    private void ResetSymptomPoint()
    {
        // Walks the whole inherited col by row grid; cells with no button return null and are
        // skipped.
        for(int i = 0; i < col; i++)
        {
            for(int j = 0; j < row; j++)
            {
                ChemistCustomButton b = GetButtonByPosition(i, j);
                
                if(b != null)
                {
                    b.buttonActive = false;
                    b.gameObject.SetActive(false);
                }
            }
        }

        activeSymptomList.Clear();
    }
    
    public void UpdateSymptomPoint(DiseaseData _diseaseData)
    {
        // Pairs the i-th body part with the i-th entry of symptomDataList, so that list must hold
        // at least as many entries, in the same order.
        List<DiseaseEnum.BodyPartID> d = _diseaseData.GetBodyPartList;

        for(int i = 0; i < d.Count; i++)
        {
            SymptomPointPosition p = bodySymptom.GetSymptomPointPosition(d[i]);
            SymptomPointButton button = (SymptomPointButton)GetButtonByPosition(p.col, p.row);

            DiseaseEnum.SymptomState state = _diseaseData.symptomDataList[i].symptomState;

            // A hidden symptom keeps its button hidden until the magnifier reveals it;
            // CheckSymptomState runs in both cases.
            if(_diseaseData.symptomDataList[i].isHidden)
                button.HideSymptom();
            else
                button.ShowSymptom();
            
            button.CheckSymptomState(state);
        }
    }

    /// <summary>
    /// Changes only alpha and keeps the current tint, such as the one set by SlideBodyIn.
    /// </summary>
    public void SetBodyAlpha(float _a)
    {
        Color alpha = bodySprite.color;
        alpha.a = _a;
        bodySprite.color = alpha;
    }

    /// <summary>
    /// Applies the alpha to every symptom button in the grid, whether active or not.
    /// </summary>
    public void SetSymptomPointAlpha(float _a)
    {
        Color alpha = bodySprite.color;
        alpha.a = _a;
        
        for(int i = 0; i < col; i++)
        {
            for(int j = 0; j < row; j++)
            {
                SymptomPointButton b = (SymptomPointButton)GetButtonByPosition(i, j);
                
                if(b != null)
                {
                    b.SetAlpha(_a);
                }
            }
        }
    }
    public void ZoomIn(Vector3 _pos)
    {
        // Example: body at (0,0,0), _pos (10,5,0) and symptomContainerPos (2,0,0) give
        // (-48,-20,0); z is then forced to 0.
        Vector3 p = bodySprite.transform.localPosition - (_pos + symptomContainerPos) * ZOOM_FACTOR;
        p.z = 0f;
        
        Vector3 s = new Vector3(1f, 1f, 1f);
        
        LeanTween.value(0f, 0.5f, 0.2f).setDelay(0.2f).setEase(LeanTweenType.easeInQuad).setOnUpdate((float _a) =>
        {
        });
        // Move and scale run together over 0.2s after a 0.2s delay; the scale is set again on
        // completion so the event sees exactly 1.
        LeanTween.moveLocal(bodySprite.gameObject, p, 0.2f).setDelay(0.2f).setEase(LeanTweenType.easeInQuad);
        LeanTween.scale(bodySprite.gameObject, s, 0.2f).setDelay(0.2f).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            bodySprite.transform.localScale = s;
            OnZoomInComplete?.Invoke(this, EventArgs.Empty);
        });
    }

    public void ZoomOut()
    {
        Vector3 s = new Vector3(0.25f, 0.25f, 0.25f);
        
        // Symptom buttons fade out while the body returns to bodyDefaultPos at scale 0.25.
        LeanTween.value(1f, 0f, 0.2f).setOnUpdate((float _a) =>
        {
            SetSymptomPointAlpha(_a);
        });
        LeanTween.moveLocal(bodySprite.gameObject, bodyDefaultPos, 0.2f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.scale(bodySprite.gameObject, s, 0.2f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            bodySprite.transform.localScale = s;
            OnZoomOutComplete?.Invoke(this, EventArgs.Empty);
        });
    }
    
    
    
    #region PROPERTIES
    public List<SymptomPointButton> GetActiveSymptomPoint
    {
        get{return activeSymptomList;}
    }
    #endregion
}
