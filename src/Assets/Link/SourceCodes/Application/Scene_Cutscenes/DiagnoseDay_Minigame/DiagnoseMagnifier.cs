/*
 * Moves a magnifier over the body diagram and snaps it onto symptom points. Move applies stick or
 * key input inside fixed bounds and checks the active symptom list, shared by reference through
 * AssignSymptomList, for a point within snap range. SymptomFound then plays a reveal effect for a
 * hidden symptom, whose button and info are shown on frame 4 of that effect, or shows the info
 * panel at once. onSnap, canMove and symptomPoint carry the snap between calls: the next non-zero
 * input nudges the magnifier off the point and clears them, and short timers block input after a
 * snap.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Cynobex.SpritedowAnimator;
using InControl;

public class DiagnoseMagnifier : MonoBehaviour
{
    private readonly Vector3 DEFAULT_POSITION = new Vector3(120, 120, 0);

    /// <summary>
    /// World-space distance, measured in x and y only, within which a point captures the magnifier.
    /// </summary>
    private readonly float MAGNIFIER_SNAP_DIST = 5;
    /// <summary>
    /// Seconds input is ignored after a snap, so a held stick does not unsnap at once.
    /// </summary>
    private readonly float MAGNIFIER_SNAP_DELAY = 0.3f;
    /// <summary>
    /// Fixed per-axis nudge that moves a snapped magnifier off its point.
    /// </summary>
    private readonly float MOVE_FROM_POINT = 5;
    
    private Vector3 modifyMove; 
    
    private List<SymptomPointButton> activeSymptomList;
    
    private float speed;
    [SerializeField] private float speedPC;
    [SerializeField] private float speedConsoles;
    
    [SerializeField] private float maxX;
    [SerializeField] private float minX;
    [SerializeField] private float maxY;
    [SerializeField] private float minY;
    
    [SerializeField] private SpriteRenderer magnifierSprite;
    [SerializeField] private SpriteAnimator magnifierFX;
    [SerializeField] private SymptomPointInfo symptomPointInfo;
    
    private bool onSnap;
    private bool canMove;

    [SerializeField] private float rightOffset;
    
    private SymptomPointButton symptomPoint;
    
    public EventHandler OnMagnifierFXComplete;

    [SerializeField] private AudioEnum.SFXID symptomFoundSFX;
    [SerializeField] private AudioEnum.SFXID symptomSnapSFX;
    
    private void Awake()
    {
        modifyMove = gameObject.transform.localPosition;
        
        symptomPointInfo.gameObject.SetActive(false);
        
        // The reveal effect calls ShowSymptom on frame 4, which needs symptomPoint to be set by
        // then.
        magnifierFX.AddCustomEvent(4).AddListener(ShowSymptom);

        // Console speed is the default until an input-type change arrives.
        speed = speedConsoles;        
        canMove = true;

        ControllerManager.GET_CONTROLLER.OnLastInputTypeChanged += ChangeMagnifierSpeed;
    }

    /// <summary>
    /// Binding types other than these two leave speed as it is.
    /// </summary>
    private void ChangeMagnifierSpeed(BindingSourceType _type)
    {
        if(_type == BindingSourceType.DeviceBindingSource)
            speed = speedConsoles;
        
        if(_type == BindingSourceType.KeyBindingSource)
            speed = speedPC;
    }

    /// <summary>
    /// Clears only the current point; onSnap and canMove keep their values.
    /// </summary>
    public void Reset()
    {
        symptomPoint = null;
    }

    /// <summary>
    /// Stores the caller's list itself, so later changes to it are seen here.
    /// </summary>
    public void AssignSymptomList(List<SymptomPointButton> _list)
    {
        activeSymptomList = _list;
    }

    public void SetDefault()
    {
        gameObject.transform.localPosition = DEFAULT_POSITION;
        
        Color i = magnifierSprite.color;
        i.a = 0f;
        magnifierSprite.color = i;
        
        symptomPointInfo.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// If requested, the info panel is enabled on the first tween update rather than at once.
    /// </summary>
    public void Show(bool _withSymptomInfo = false)
    {
        gameObject.SetActive(true);

        Color i = magnifierSprite.color;
        i.a = 0f;
        magnifierSprite.color = i;
        
        LeanTween.value(0f, 1f, 0.2f).setOnUpdate((float _a) =>
        {
            i.a = _a;
            magnifierSprite.color = i;

            if(_withSymptomInfo)
                symptomPointInfo.gameObject.SetActive(true);
        });
    }
    
    /// <summary>
    /// The info panel hides at once; the magnifier fades out over 0.2s after a 0.1s delay.
    /// </summary>
    public void Hide()
    {
        symptomPointInfo.gameObject.SetActive(false);

        Color i = magnifierSprite.color;
        i.a = 1f;
        magnifierSprite.color = i;
        
        LeanTween.value(1f, 0f, 0.2f).setDelay(0.1f).setOnUpdate((float _a) =>
        {
            i.a = _a;
            magnifierSprite.color = i;
        });
        
    }
    
    public void Move(Vector2 _movement)
    {        
        if(!canMove)
            return;
        
        float moveX = _movement.x;
        float moveY = _movement.y;
        
        // Dead zone: an axis below 0.2 in magnitude counts as 0. With both axes at 0 nothing
        // moves, which also keeps a snapped magnifier in place.
        if(moveX > -0.2f && moveX < 0.2f)
            moveX = 0;
        
        if(moveY > -0.2f && moveY < 0.2f)
            moveY = 0;
            
        if(moveX == 0 && moveY == 0)
            return;
        
        Vector3 pos = gameObject.transform.localPosition;
        
        if(!onSnap)
        {
            // Speed is applied once per call with no frame-time scaling, and the position is then
            // clamped to the min/max box.
            modifyMove.x = speed * moveX;
            modifyMove.y = speed * moveY;
            modifyMove.z = 0;

            pos += modifyMove;
            
            if(pos.x <= minX)
                pos.x = minX;
            
            if(pos.x >= maxX)
                pos.x = maxX;
            
            if(pos.y <= minY)
                pos.y = minY;
            
            if(pos.y >= maxY)
                pos.y = maxY;

            gameObject.transform.localPosition = pos;
            
            GetNearestSymptom();
        }
        else
        {
            // While snapped, any input becomes a unit step per axis. For example, (0.5, -0.1)
            // gives x 1 and y 0 (dead zone), so the nudge is (5,0,0), and then the snap is
            // released.
            if(moveX < 0)
                moveX = -1;
            if(moveX > 0)
                moveX = 1;
            
            if(moveY < 0)
                moveY = -1;
            if(moveY > 0)
                moveY = 1;

            modifyMove.x = MOVE_FROM_POINT * moveX;
            modifyMove.y = MOVE_FROM_POINT * moveY;
            modifyMove.z = 0;
            
            pos += modifyMove;
            
            gameObject.transform.localPosition = pos;

            onSnap = false;
            symptomPoint = null;
            
            symptomPointInfo.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Takes the first point in list order within MAGNIFIER_SNAP_DIST, not necessarily the closest;
    /// null entries are skipped.
    /// </summary>
    private void GetNearestSymptom()
    {
        if(activeSymptomList == null)
            return;
        
        if(activeSymptomList.Count <= 0)
            return;

        SymptomPointButton point = null;
        
        Vector3 magnifierPos = gameObject.transform.position;
        
        for(int i = 0; i < activeSymptomList.Count; i++)
        {
            point = activeSymptomList[i];
            
            if(point != null && (Vector2.Distance(magnifierPos, point.transform.position) <= MAGNIFIER_SNAP_DIST))
            {
                SymptomFound(point);
                return;
            }
        }
    }

    public void SymptomFound(SymptomPointButton _symptomPoint)
    {
        // Ignored while already snapped, so a point is handled only once per snap.
        if(onSnap)
            return;
        
        SymptomPointData data = _symptomPoint.symptomPointData;
        
        Vector3 magnifierPos;
        
        // Centres on the point in x and y but keeps the magnifier's own z.
        magnifierPos.x = _symptomPoint.transform.position.x;
        magnifierPos.y = _symptomPoint.transform.position.y;
        magnifierPos.z = gameObject.transform.position.z;
        
        
        gameObject.transform.position = magnifierPos;

        if(data.isHidden)
        {
            // Hidden symptom: it is marked found in the data and DiseaseDataManager is notified;
            // the button itself is shown later by ShowSymptom.
            magnifierFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);
            data.isHidden = false;
            
            DiseaseDataManager.DISEASE_DATA_UPDATE();
            
            Chemist_SFX.PLAY_SFX_UI(symptomFoundSFX);
        }
        else
        {
            // Already revealed: its info is shown at once, using MagnifierOffset.
            symptomPointInfo.gameObject.SetActive(true);
            symptomPointInfo.Set(data, MagnifierOffset);
            
            Chemist_SFX.PLAY_SFX_UI(symptomSnapSFX);
        }

        symptomPoint = _symptomPoint;

        // Input stays blocked for MAGNIFIER_SNAP_DELAY seconds.
        onSnap = true;
        canMove = false;
        
        LeanTween.value(0f, 1f, MAGNIFIER_SNAP_DELAY).setOnComplete(() =>
        {
            canMove = true;
        });
    }
    
    private void ShowSymptom(BaseAnimator _b)
    {
        symptomPoint.ShowSymptom();
        symptomPointInfo.Set(symptomPoint.symptomPointData, MagnifierOffset);
    }

    /// <summary>
    /// Needs a current symptomPoint. Fades the magnifier in without its info panel and blocks input
    /// for 0.5s. At 0.3s it refreshes the info and plays the found animation for the symptom's
    /// potion ID.
    /// </summary>
    public void SymptomInfoUpdate()
    {
        Show(false);
        canMove = false;
        
        LeanTween.value(0f, 1f, 0.3f).setOnComplete(() =>
        {
            SymptomPointData d = symptomPoint.symptomPointData;

            symptomPointInfo.Set(d, MagnifierOffset);
            symptomPointInfo.PlaySymptomFoundAnim(d.potionID);
        });
        
        LeanTween.value(0f, 1f, 0.5f).setOnComplete(() =>
        {
            canMove = true;
        });
    }
    
    #region PROPERTIES

    public SymptomPointButton GetCurrentSymptomPoint
    {
        get{return symptomPoint;}
    }

    /// <summary>
    /// 1 when local x is beyond rightOffset, otherwise 0; passed to SymptomPointInfo.Set.
    /// </summary>
    private int MagnifierOffset
    {
        get
        {
            int i = 0;

            if(gameObject.transform.localPosition.x > rightOffset)
                i = 1;

            return i;

        }
    }

    #endregion
}
