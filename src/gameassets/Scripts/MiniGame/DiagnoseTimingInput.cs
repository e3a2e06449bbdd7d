/*
 * Runs a timing mini game in which an object steps back and forth between minX and maxX until the
 * player presses a button. Call shows the lens panel, switches control here and clears the
 * counters. Update then moves the object on a fixed step timer and polls input. Each press logs
 * how far the moving object is from the cue and picks a new step size from speedList. The step
 * timer, direction and step size are shared between MoveObject and CheckInput.
 */
using Lean.Pool;
using Cynobex.SpritedowAnimator;
using InControl;
using System.Collections.Generic;
using UnityEngine;

// Diagnose Game #3
public class DiagnoseTimingInput : MonoBehaviour, IControllable {
    private readonly int SEQUENCE_OBJECT_POOL_COUNT = 16;
    private readonly int SEQUENCE_OBJECT_GROUP_SPACE = 20;

    private bool isActive;

    private enum DiagnoseTapState { NONE, ACTIVE, SUCCESS, FAIL, RETRY_DIAGNOSE_CONFIRMATION, QUIT_DIAGNOSE_CONFIRMATION }
    private DiagnoseTapState diagnoseTapState;

    [SerializeField] private Vector3 diagnoseLensPosition;

    private int score;
    private int miss;
    /// <summary>
    /// Countdown until the next movement step. MoveObject reloads it from speed each time it
    /// reaches zero.
    /// </summary>
    private float timeElapsed;
    private float spawnElapsed;

    private float tapMoveElapsed;
    private List<MiniGameEnum.MiniGameInputID> tapIDList;

    [SerializeField] private SpriteAnimator tapCorrectFX;
    [SerializeField] private SpriteAnimator tapWrongFX;
    [SerializeField] private SpriteAnimator diagnoseSuccessFX;

    [SerializeField] private SpriteAnimator tapFX;
    [SerializeField] private GameObject tapCorrectBarFX;
    [SerializeField] private GameObject tapWrongBarFX;
    [SerializeField] private GameObject tapBarFX;
    [SerializeField] private Transform tapObjectContainer;
    [SerializeField] private DiagnoseLens diagnoseLens;
    [SerializeField] private float MIN_GOAL_POS;
    [SerializeField] private float MAX_GOAL_POS;
    [SerializeField] private float EXIT_POS;

    [SerializeField] private GameObject quitDiagnoseConfirmation;
    [SerializeField] private GameObject retryDiagnoseConfirmation;


    [SerializeField] private float barFXDelay;
    private float barFXElapsed;

    public System.EventHandler OnMiniGameComplete;

    [SerializeField] private AudioEnum.SFXID diagnoseSuccessSFX;
    [SerializeField] private AudioEnum.SFXID correctSFX;
    [SerializeField] private AudioEnum.SFXID wrongSFX;
    [SerializeField] private AudioEnum.SFXID lensAnimSFX;

    [SerializeField] private GameObject inputCue;
    [SerializeField] private GameObject moveObject;

    private tk2dUIMask scoreBar;

    /// <summary>
    /// Seconds between steps. With speed 0.05 and movePx 5, the object travels about 100 units per
    /// second.
    /// </summary>
    [SerializeField] private float speed = 1f;
    [SerializeField] private float maxX = 1f;
    /// <summary>
    /// Distance moved per step. It is replaced by a random entry of speedList after each press.
    /// </summary>
    [SerializeField] private float movePx;
    [SerializeField] private List<float> speedList;

    /// <summary>
    /// +1 moves toward maxX and -1 moves toward minX.
    /// </summary>
    private int direction = 1;

    [SerializeField] private float minX;

    public ControllerActions controller {
        get;
        set;
    }

    /// <summary>
    /// InitController here does not register the component, so Awake also registers it with
    /// ControllerManager.
    /// </summary>
    private void Awake()
    {
        InitController();
        ControllerManager.ASSIGN_CONTROLLER(this);
    }

    /// <summary>
    /// Places the panel at the lens position and switches control to DIAGNOSE_TIMING. It then shows
    /// the symptom with the lens and symptom fully visible and the panel transparent, resets score
    /// and miss, and starts updates.
    /// </summary>
    public void Call(ChemistSymptomEnum.SymptomID _symptomID) {
        gameObject.SetActive(true);
        transform.localPosition = diagnoseLensPosition;
        ControllerManager.SWITCH_CONTROL(GetControllerType);

        diagnoseLens.SetSymptom(_symptomID);
        diagnoseLens.ResetLens();
        diagnoseLens.SetLensAlpha(1f);
        diagnoseLens.SetSymptomAlpha(1f);
        diagnoseLens.SetPanelAlpha(0f);

        score = 0;
        miss = 0;
        isActive = true;

        
    }

    private void Update() {
        if(!isActive) {
            return;
        }

        MoveObject();
        DiagnoseTimingControl();
    }

    /// <summary>
    /// Moves only when the step timer has run out. The bound is checked after moving, so the object
    /// can pass maxX or minX by up to one step before it turns around.
    /// </summary>
    private void MoveObject()
    {
        timeElapsed -= Time.unscaledDeltaTime;
        if(timeElapsed > 0f)
        {
            return;
        }

        if(direction == 1)
        {
            Vector3 move = moveObject.transform.localPosition;
            move.x += movePx;
            moveObject.transform.localPosition = move;
            if(move.x >= maxX)
            {
                direction = -1;
            }
        } else {
            Vector3 move = moveObject.transform.localPosition;
            move.x -= movePx;
            moveObject.transform.localPosition = move;
            if(move.x <= minX)
            {
                direction = 1;
            }
        }

        timeElapsed = speed;
        
    }

    private void TimeDeplete()
    {
        
    }

    private void DiagnoseTimingControl()
    {
        if(controller.SILANG.WasPressed)
        {
            CheckInput();
        }
    }

    /// <summary>
    /// speedList must not be empty. With zero entries the index is 0 and the lookup throws.
    /// </summary>
    private void CheckInput()
    {
        Debug.Log(Vector2.Distance(moveObject.transform.position, inputCue.transform.position));
        movePx = speedList[Random.Range(0, speedList.Count)];
    }

    //=============================================================================================
    //============================================================================================= CONTROLLER
    //=============================================================================================

    public void InitController() {
        controller = ControllerManager.GET_CONTROLLER;
    }

    public void DisableController() {
        isActive = false;
    }

    public void EnableController() {
        isActive = true;
    }

    public bool IsControllerActive {
        get {
            return isActive && ControllerManager.CONTROL_ACTIVE;
        }
    }

    public ControllerEnum.ControlType GetControllerType {
        get {
            return ControllerEnum.ControlType.DIAGNOSE_TIMING;
        }
    }
}
