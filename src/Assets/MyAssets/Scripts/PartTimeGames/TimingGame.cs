/*
 * Runs a timing mini-game: a cursor sweeps back and forth between minX and maxX, and pressing the
 * action button near the center scores and changes the sweep speed. Either Call overload hands the
 * separate object to the base game. After the start cue, control is turned off while the object
 * sets itself up, and the object's set-complete event turns it back on. The cursor moves and
 * presses count only in MINI_GAME.
 */
using Cynobex.SpritedowAnimator;
using System;
using UnityEngine;
using GlobalEnum;

public class TimingGame : PartTimeGame, IControllable
{
    [SerializeField] private SeparateObject separateObject;
    [SerializeField] private GameObject cursorHint;
    [SerializeField] private int minX;
    [SerializeField] private int maxX;
    [SerializeField] private float speed;
    [SerializeField] private float snapDelay;
    private int direction;
    private bool isInitialized;

    [SerializeField] private SpriteAnimator inputFX;

    public ControllerActions controller { get; set; }

    private void Awake()
    {
        Init();
    }

    protected override void Init()
    {
        // The guard makes base.Init and controller registration run once per instance, even if
        // Init is called again.
        if (isInitialized) return;
        isInitialized = true;
        base.Init();
        InitController();
    }

    /// <summary>
    /// Uses the serialized object and starts the sweep moving right with control on.
    /// </summary>
    public void Call()
    {
        base.Call(separateObject);
        separateObject.OnSetObjectComplete = new EventHandler(OnSetObjectComplete);

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.PART_TIME_TIMING);
        direction = 1;
        isActive = true;
    }

    public override void Call(PartTimeObject _partTimeObject)
    {
        base.Call(_partTimeObject);
        // The argument is used only when no object was assigned in the inspector.
        if (separateObject == null)
        {
            separateObject = (SeparateObject)_partTimeObject;
        }
        separateObject.OnSetObjectComplete = new EventHandler(OnSetObjectComplete);
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.PART_TIME_SEPARATE);
    }

    protected override void OnStartCueComplete(BaseAnimator _b)
    {
        base.OnStartCueComplete(_b);
        DisableController();
        separateObject.SetObject();
    }

    private void Update()
    {
        switch (partTimeState)
        {
            case PartTimeState.START:
                break;
            case PartTimeState.MINI_GAME:
                MoveCursor();
                PartTimeControl();
                break;
            case PartTimeState.END:
                break;
        }
    }

    private void PartTimeControl()
    {
        if (controller.SILANG.WasPressed)
        {

            Debug.Log("INPUT HIT : " + CursorInRange);
            if (CursorInRange)
            {
                inputFX.PlayStartingAtFrame(0, true, false);
                // Integer Random.Range excludes its upper bound, so the new speed is 80, 90, 100,
                // 110 or 120 units per second.
                speed = UnityEngine.Random.Range(8, 13) * 10;
                IncreaseScore();
            }
        }
    }

    private void MoveCursor()
    {
        // Any direction other than 1, including the default 0, moves the cursor left.
        if (direction == 1)
        {
            Vector3 _vMove = cursorHint.transform.localPosition;
            // Unscaled delta time keeps the sweep speed the same when the time scale changes.
            _vMove.x += speed * Time.unscaledDeltaTime;
            cursorHint.transform.localPosition = _vMove;
            // The turn comes after the move, so the cursor can pass maxX by up to one frame's step
            // before reversing.
            if (_vMove.x >= maxX)
            {
                direction = -1;
            }
        }
        else
        {
            Vector3 _vMove = cursorHint.transform.localPosition;
            _vMove.x -= speed * Time.unscaledDeltaTime;
            cursorHint.transform.localPosition = _vMove;
            if (_vMove.x <= minX)
            {
                direction = 1;
            }
        }
    }

    private void OnSetObjectComplete(object s, EventArgs e)
    {
        EnableController();
    }
    private void OnRemoveObjectComplete(object s, EventArgs e)
    {

    }

    public void InitController()
    {
        controller = ControllerManager.GET_CONTROLLER;
        ControllerManager.ASSIGN_CONTROLLER(this);
    }

    public void DisableController()
    {
        isActive = false;
    }

    public void EnableController()
    {
        isActive = true;
    }

    public bool IsControllerActive => isActive && ControllerManager.CONTROL_ACTIVE;
    public ControllerEnum.ControlType GetControllerType => ControllerEnum.ControlType.PART_TIME_SEPARATE;

    public bool CursorInRange
    {
        get
        {
            float _targetX = cursorHint.transform.localPosition.x;
            // A hit needs local x strictly between -5 and 5, a window set around the center
            // whatever minX and maxX are.
            return _targetX > -5f && _targetX < 5f;
        }
    }
}
