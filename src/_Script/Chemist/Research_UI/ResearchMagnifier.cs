/*
 * Drives the magnifier cursor in the research minigame. Move clamps free movement to a rectangle
 * and then snaps onto the first ResearchPoint within range. Snapping locks movement briefly and
 * shows a pin label naming that point's current element. ResearchExperiment reads the snapped
 * point for X presses and calls RefreshCursor afterwards. Independently, Update animates four
 * cursor pieces outward and back on an unscaled timer, so it keeps running while the game is
 * paused.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Cynobex.SpritedowAnimator;
using InControl;

public class ResearchMagnifier : MonoBehaviour
{
    /// <summary>
    /// Position restored by Reset at the start of each experiment; Awake uses CURSOR_DEFAULT_POS
    /// instead.
    /// </summary>
    private readonly Vector3 DEFAULT_POSITION = new Vector3(-90f,100f,-25f);
    /// <summary>
    /// Snap radius, measured in world units on x and y only.
    /// </summary>
    private readonly float MAGNIFIER_SNAP_DIST = 5f;
    private readonly float MAGNIFIER_SNAP_DELAY = 0.3f;
    /// <summary>
    /// Distance pushed off a snapped point along each pressed axis when leaving it.
    /// </summary>
    private readonly float MOVE_FROM_POINT = 5f;

    /// <summary>
    /// Per-piece resting, halfway and fully spread local positions, all seeded from the pieces'
    /// starting positions in Awake.
    /// </summary>
    private List<Vector3> cursorMinPosition = new List<Vector3>();
    private List<Vector3> cursorMidPosition = new List<Vector3>();
    private List<Vector3> cursorMaxPosition = new List<Vector3>();

    private Vector3 modifyMove;
    private List<ResearchPoint> activeResearchPoint;

    private float speed;
    [SerializeField] private float speedPC;
    [SerializeField] private float speedConsoles;
    [SerializeField] private float maxX;
    [SerializeField] private float minX;
    [SerializeField] private float maxY;
    [SerializeField] private float minY;

    [SerializeField] private List<GameObject> cursorObjectList;
    private List<Vector3> cursorDefaultPosition;

    /// <summary>
    /// True while centred on a point; the next non-zero input then unsnaps instead of moving
    /// freely.
    /// </summary>
    private bool onSnap;
    /// <summary>
    /// Cleared for MAGNIFIER_SNAP_DELAY after each snap, so a held stick does not immediately pull
    /// the cursor off the point.
    /// </summary>
    private bool canMove;
    private ResearchPoint researchPoint;
    public System.EventHandler OnMagnifierFXComplete;

    private float timeElapsed;
    private float cursorAnimateDelay;
    private int animationState;

    [SerializeField] private GameObject pinInfo;
    [SerializeField] private TextMeshProUGUI pinInfoTxt;
    [SerializeField] private Vector3 CURSOR_DEFAULT_POS;

    [SerializeField] private AudioEnum.SFXID onPointHoverSFX;

    /// <summary>
    /// Records the pieces' starting positions before computing the spread offsets;
    /// SetCursorAnimationPosition indexes four pieces, so the list needs at least four entries.
    /// Speed starts at the console value until the input type changes.
    /// </summary>
    private void Awake()
    {
        modifyMove = transform.localPosition;
        canMove = true;
        cursorDefaultPosition = new List<Vector3>();
        for (int i = 0; i < cursorObjectList.Count; i++)
        {
            Vector3 _xyz = cursorObjectList[i].transform.localPosition;
            cursorDefaultPosition.Add(_xyz);

            cursorMinPosition.Add(_xyz);
            cursorMidPosition.Add(_xyz);
            cursorMaxPosition.Add(_xyz);
        }
        animationState = 0;
        timeElapsed = 0f;
        cursorAnimateDelay = 0.2f;
        speed = speedConsoles;

        SetCursorAnimationPosition();
        onSnap = false;
        pinInfo.SetActive(onSnap);

        transform.localPosition = CURSOR_DEFAULT_POS;

        ControllerManager.GET_CONTROLLER.OnLastInputTypeChanged += ChangeMagnifierSpeed;
    }

    /// <summary>
    /// Keyboard input selects speedPC and device input selects speedConsoles; any other binding
    /// type keeps the current speed.
    /// </summary>
    private void ChangeMagnifierSpeed(BindingSourceType obj)
    {
        if (obj == BindingSourceType.DeviceBindingSource)
        {
            speed = speedConsoles;
        }
        if (obj == BindingSourceType.KeyBindingSource)
        {
            speed = speedPC;
        }
    }

    /// <summary>
    /// Every cursorAnimateDelay seconds (0.2 s), the state advances before the pieces are placed.
    /// After state 3 resets to 0, the next tick moves it straight to 1.
    /// </summary>
    void Update()
    {
        timeElapsed -= Time.unscaledDeltaTime;

        if (timeElapsed <= 0f)
        {
            animationState++;

            if (animationState == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    cursorObjectList[i].transform.localPosition = cursorMinPosition[i];
                }
            }
            else if (animationState == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    cursorObjectList[i].transform.localPosition = cursorMidPosition[i];
                }
            }
            else if (animationState == 2)
            {
                for (int i = 0; i < 4; i++)
                {
                    cursorObjectList[i].transform.localPosition = cursorMaxPosition[i];
                }
            }
            else if (animationState == 3)
            {
                for (int i = 0; i < 4; i++)
                {
                    cursorObjectList[i].transform.localPosition = cursorMidPosition[i];
                }

                animationState = 0;
            }

            timeElapsed = cursorAnimateDelay;
        }
    }

    public void RefreshCursor()
    {
        SetPinInfo();
    }

    public void Reset()
    {
        researchPoint = null;
        onSnap = false;

        pinInfo.SetActive(false);
        transform.localPosition = DEFAULT_POSITION;
    }

    public void AssignSymptomList(List<ResearchPoint> _list)
    {
        activeResearchPoint = _list;
    }

    /// <summary>
    /// Each axis has a ±0.2 dead zone, and input inside it on both axes is ignored. Free movement
    /// scales the vector by speed, so at speed 3 a stick value of (0.5, 1) moves by (1.5, 3) before
    /// clamping.
    /// </summary>
    public void Move(Vector2 _movement)
    {
        if (!canMove)
            return;

        float _x = _movement.x;
        float _y = _movement.y;

        if (_x > -0.2f && _x < 0.2f)
        {
            _x = 0f;
        }
        if (_y > -0.2f && _y < 0.2f)
        {
            _y = 0f;
        }
        if (_x == 0f && _y == 0f)
        {
            return;
        }

        Vector3 pos = transform.localPosition;

        if (!onSnap)
        {
            //move individual axes to ensure we can always get a diagonal movement if our analog or wasd keys are in that direction
            modifyMove.x = speed * _x;
            modifyMove.y = speed * _y;
            modifyMove.z = 0f;

            //modify our position by the value for our movement, then assign it back to the transform position
            pos += modifyMove;
            if (pos.x <= minX)
            {
                pos.x = minX;
            }
            if (pos.x >= maxX)
            {
                pos.x = maxX;
            }
            if (pos.y <= minY)
            {
                pos.y = minY;
            }
            if (pos.y >= maxY)
            {
                pos.y = maxY;
            }

            transform.localPosition = pos;

            GetNearestSymptom();
        }
        else
        {
            // When snapped, only the sign of each axis matters: a push of any strength moves
            // exactly MOVE_FROM_POINT per axis, with no clamping to the bounds.
            if (_x < 0)
            {
                _x = -1;
            }
            if (_x > 0)
            {
                _x = 1;
            }
            if (_y < 0)
            {
                _y = -1;
            }
            if (_y > 0)
            {
                _y = 1;
            }

            modifyMove.x = (MOVE_FROM_POINT) * _x;
            modifyMove.y = (MOVE_FROM_POINT) * _y;
            modifyMove.z = 0f;

            pos += modifyMove;
            transform.localPosition = pos;

            onSnap = false;
            pinInfo.SetActive(false);
            researchPoint = null;
        }        
    }

    /// <summary>
    /// Uses the first point in list order within MAGNIFIER_SNAP_DIST, not the closest one. Null
    /// entries are skipped.
    /// </summary>
    private void GetNearestSymptom()
    {
        if (activeResearchPoint == null)
            return;

        if (activeResearchPoint.Count <= 0)
            return;

        ResearchPoint _sp = null;

        Vector3 _this = transform.position;
        for (int i = 0; i < activeResearchPoint.Count; i++)
        {
            //if there are two or more symptoms in range, we detect the first one we find
            _sp = activeResearchPoint[i];
            if (_sp != null && Vector2.Distance(_this, _sp.transform.position) <= MAGNIFIER_SNAP_DIST)
            {
                SymptomFound(_sp);
                return;
            }
        }
    }

    /// <summary>
    /// Ignored while already snapped. Moves to the point's world x and y but keeps the magnifier's
    /// own z, so its depth layering stays unchanged.
    /// </summary>
    public void SymptomFound (ResearchPoint _symptomPoint)
    {
        if (onSnap)
            return;

        Vector3 _pos = new Vector3();
        _pos.x = _symptomPoint.transform.position.x;
        _pos.y = _symptomPoint.transform.position.y;
        _pos.z = transform.position.z;
        transform.position = _pos;

        researchPoint = _symptomPoint;
        onSnap = true;
        pinInfo.SetActive(true);

        SetPinInfo();

        canMove = false;
        Chemist_SFX.PLAY_SFX_UI(onPointHoverSFX);
        //briefly disable movement
        LeanTween.value(0f, 1f, MAGNIFIER_SNAP_DELAY).setOnComplete(() => 
        {
            canMove = true;
        });
    }

    /// <summary>
    /// Pieces 0 to 3 move by (-1,+1), (+1,+1), (-1,-1) and (+1,-1) at the halfway step, and by
    /// twice that at full spread. Each piece then starts back at its resting position.
    /// </summary>
    private void SetCursorAnimationPosition()
    {
        for (int i = 0; i < 4; i++)
        {
            cursorMinPosition[i] = cursorDefaultPosition[i];
        }

        List<int> _midX = new List<int>();
        _midX.Add(-1);
        _midX.Add(1);
        _midX.Add(-1);
        _midX.Add(1);

        List<int> _maxX = new List<int>();
        _maxX.Add(-2);
        _maxX.Add(2);
        _maxX.Add(-2);
        _maxX.Add(2);

        List<int> _midY = new List<int>();
        _midY.Add(1);
        _midY.Add(1);
        _midY.Add(-1);
        _midY.Add(-1);

        List<int> _maxY = new List<int>();
        _maxY.Add(2);
        _maxY.Add(2);
        _maxY.Add(-2);
        _maxY.Add(-2);

        for (int i = 0; i < 4; i++)
        {
            Vector3 _mid = cursorMidPosition[i];
            _mid.x = cursorMinPosition[i].x + _midX[i];
            _mid.y = cursorMinPosition[i].y + _midY[i];

            cursorMidPosition[i] = _mid;

            Vector3 _max = cursorMaxPosition[i];
            _max.x = cursorMinPosition[i].x + _maxX[i];
            _max.y = cursorMinPosition[i].y + _maxY[i];

            cursorMaxPosition[i] = _max;
            cursorObjectList[i].transform.localPosition = cursorMinPosition[i];
        }
    }

    /// <summary>
    /// Assumes a point is snapped; researchPoint must not be null here.
    /// </summary>
    private void SetPinInfo()
    {
        string _name = GetElementName(researchPoint.GetCurrentElementID);

        pinInfoTxt.text = _name;
    }

    /// <summary>
    /// Indices 0 to 3 map to localisation keys. Index 4, the value a freshly reset point holds,
    /// returns a fixed placeholder without localising it.
    /// </summary>
    private string GetElementName(int _elementID)
    {
        string _nameID = "";
        switch (_elementID)
        {
            case 0:
                {
                    _nameID = "UI/UI_ICON_FIRE";
                }
                break;

            case 1:
                {
                    _nameID = "UI/UI_ICON_WATER";
                }
                break;

            case 2:
                {
                    _nameID = "UI/UI_ICON_EARTH";
                }
                break;

            case 3:
                {
                    _nameID = "UI/UI_ICON_WIND";
                }
                break;

            case 4:
                {
                    return "????????";
                }
        }

        return FungsiJagat.GetLocalizeText(_nameID);
    }

    /// <summary>
    /// Setting this toggles the whole GameObject, which also stops Update and its cursor animation.
    /// </summary>
    public bool active { set { gameObject.SetActive(value); } }
    public ResearchPoint GetCurrentResearchPoint { get { return researchPoint; } }
}
