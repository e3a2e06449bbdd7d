/*
 * Runs a timed input-sequence mini game in which the player repeats a randomly chosen pattern of
 * button symbols in order. Init builds fixed pools of sequence objects and hit effects. SetPattern
 * lays a pattern out from the pool, and Update drains the timer and routes button presses to
 * CheckInput. Correct and Wrong adjust the shared MiniGameScore, and finishing a pattern either
 * loads the next one or ends the game. The sequenceCnt, sequenceTotal and patternCnt counters are
 * shared state: sequenceCnt indexes the pool directly, so a pattern's objects must occupy the
 * first pool slots in order.
 */
using Lean.Pool;
using Cynobex.SpritedowAnimator;
using InControl;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

// Diagnose Game #2
public class DiagnoseSequenceGame : MiniGame, IControllable {
    [SerializeField] private GameObject quitDiagnoseConfirmation;
    [SerializeField] private GameObject retryDiagnoseConfirmation;

    [SerializeField] private SequenceInput sequenceObjectPrefab;
    [SerializeField] private SpriteAnimator sequenceFXPrefab;
    [SerializeField] private Transform sequenceObjectContainer;
    [SerializeField] private Transform sequenceFXContainer;

    /// <summary>
    /// Horizontal layout of pooled objects. Each slot sits 30 units from the previous one, in both
    /// Init and SetPattern.
    /// </summary>
    private readonly float CONTAINER_DEFAULT_POSITION = -125f;
    private readonly int SEQUENCE_OBJECT_POOL_COUNT = 16;
    private readonly int SEQUENCE_OBJECT_GROUP_SPACE = 20;

    /// <summary>
    /// Pooled sequence objects and their hit effects, one of each per slot, created once in Init
    /// and reused for every pattern.
    /// </summary>
    private List<SequenceInput> sequenceObjectList;
    private List<SpriteAnimator> sequenceFXList;

    /// <summary>
    /// Time remaining, in seconds, counting down from timeLimit. SetTimeBar turns it into bar width
    /// and text.
    /// </summary>
    private float timeElapsed;
    /// <summary>
    /// Index of the next object the player must match. It also selects the object passed to
    /// CheckInput.
    /// </summary>
    private int sequenceCnt;
    private int sequenceTotal;
    private int patternCnt;

    [SerializeField] private SpriteAnimator sequenceSuccessFX;
    [SerializeField] private SpriteAnimator sequenceFailFX;
    [SerializeField] private tk2dUIMask timeMask;
    [SerializeField] private float timeLimit;
    [SerializeField] private TextMeshProUGUI timeTxt;
    private readonly float TIME_WIDTH = 100f;
    private readonly float TIME_PENALTY = .5f;

    [SerializeField] private tk2dSprite inputCursor;

    [SerializeField] private AudioEnum.SFXID sequenceCompleteSFX;

    public ControllerActions controller {
        get;
        set;
    }

    private void Start()
    {
        Init();
    }

    /// <summary>
    /// Creates 16 objects and 16 effects. The objects are spaced 30 units apart, so their x
    /// positions run from 0 to 450, and they start hidden. The effects are not hidden here.
    /// base.Init must run first so the score callback is wired.
    /// </summary>
    protected override void Init() {
        base.Init();
        InitController();

        Vector3 spawnVector = StaticParameter.VECTOR_ZERO;
        float spacing = 30f;

        sequenceObjectList = new List<SequenceInput>();
        sequenceFXList = new List<SpriteAnimator>();
        for(int i = 0; i < SEQUENCE_OBJECT_POOL_COUNT; i++) {
            SequenceInput obj = Instantiate(sequenceObjectPrefab, sequenceObjectContainer);
            SpriteAnimator fx = Instantiate(sequenceFXPrefab, sequenceFXContainer);

            spawnVector.x = spacing * i;
            obj.transform.localPosition = spawnVector;
            obj.Hide();

            sequenceObjectList.Add(obj);
            sequenceFXList.Add(fx);
        }
    }

    private void ResetObjects() {
        for(int i = 0; i < SEQUENCE_OBJECT_POOL_COUNT; i++) {
            sequenceObjectList[i].Hide();
        }
    }

    /// <summary>
    /// Both the timer and the input stop while paused. The end of a pattern, and running out of
    /// time, set isPause so nothing else is counted during the closing tweens.
    /// </summary>
    private void Update() {
        if(!isActive || isPause) {
            return;
        }
        TimeDeplete();
        DiagnoseSequenceControl();
    }

    //=============================================================================================
    //============================================================================================= TIMER
    //=============================================================================================

    private void TimeDeplete() {
        // Unscaled time keeps the countdown running even when Time.timeScale is zero.
        timeElapsed -= Time.unscaledDeltaTime;
        SetTimeBar();
        if(timeElapsed <= 0f) {
            TimesUp();
        }
    }

    /// <summary>
    /// The mask covers the used part of the bar. With timeLimit 10 and timeElapsed 7.5, the mask
    /// width is 100 - 75 = 25. The text shows time used, so it shows 2.5.
    /// </summary>
    private void SetTimeBar() {
        Vector2 v = timeMask.size;
        v.x = TIME_WIDTH - (timeElapsed / timeLimit * TIME_WIDTH);
        timeMask.size = v;
        timeMask.Build();

        timeTxt.text = (timeLimit - timeElapsed).ToString();
    }

    /// <summary>
    /// Pausing first stops Update from calling TimesUp again on later frames. The score is then
    /// reported after a 0.5 s delay.
    /// </summary>
    private void TimesUp() {
        isPause = true;
        LeanTween.value(0f, 1f, 0.5f).setOnComplete(() => {
            miniGameScore.MiniGameComplete();
        });
    }

    //=============================================================================================
    //============================================================================================= INPUT CONTROL
    //=============================================================================================
    
    private void DiagnoseSequenceControl() {
        if (controller.PETAK.WasPressed) {
            CheckInput(MiniGameEnum.MiniGameInputID.PETAK);
        }

        if (controller.SILANG.WasPressed) {
            CheckInput(MiniGameEnum.MiniGameInputID.SILANG);
        }

        if (controller.BULAT.WasPressed) {
            CheckInput(MiniGameEnum.MiniGameInputID.BULAT);
        }

        if (controller.SEGITIGA.WasPressed) {
            CheckInput(MiniGameEnum.MiniGameInputID.SEGITIGA);
        }
    }

    /// <summary>
    /// Compares the pressed button with the object at the current index only. A mismatch does not
    /// advance the sequence.
    /// </summary>
    private void CheckInput(MiniGameEnum.MiniGameInputID _id) {
        if(sequenceObjectList[sequenceCnt].GetInputID == _id) {
            Correct();
        } else {
            Wrong();
        }
    }

    /// <summary>
    /// Plays a hit effect at the matched object's position and marks the object, then advances.
    /// After the last object, input pauses and the cursor hides. After 1.5 s, 10 points are added,
    /// and then either the timer refills with a new pattern or the game completes 0.5 s later.
    /// </summary>
    private void Correct() {
        Chemist_SFX.PLAY_SFX_UI(correctSFX);

        SpriteAnimator fx = GetActiveSequenceFX;
        fx.transform.localPosition = sequenceObjectList[sequenceCnt].transform.localPosition;
        fx.PlayStartingAtFrame(0, true, false, LoopType.repeat);
        sequenceObjectList[sequenceCnt].Correct();
        sequenceCnt++;
        if(sequenceCnt >= sequenceTotal) {
            isPause = true;
            inputCursor.gameObject.SetActive(false);
            sequenceSuccessFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);

            Chemist_SFX.PLAY_SFX_UI(sequenceCompleteSFX);

            LeanTween.value(0f, 1f, 1.5f).setOnComplete(() => {
                miniGameScore.AddScore(10f);

                // patternCnt was already decremented when the current pattern was set up. A value
                // above zero therefore means further patterns remain.
                if(patternCnt > 0) {
                    timeElapsed = timeLimit;
                    SetTimeBar();
                    SetPattern();
                    isPause = false;
                } else {
                    LeanTween.value(0f, 1f, 0.5f).setOnComplete(() => {
                        miniGameScore.MiniGameComplete();
                    });
                }
            });
        } else {
            // The cursor moves onto the next object to press.
            inputCursor.transform.localPosition = sequenceObjectList[sequenceCnt].transform.localPosition;
        }
    }

    /// <summary>
    /// Costs 2 points without moving the cursor. MiniGameScore clamps the total at zero.
    /// </summary>
    private void Wrong() {
        Chemist_SFX.PLAY_SFX_UI(wrongSFX);
        miniGameScore.AddScore(-2f);
    }

    //=============================================================================================
    //============================================================================================= SEQUENCING
    //=============================================================================================

    private void SetPattern() {
        ResetObjects();
        sequenceCnt = 0;
        sequenceTotal = 0;

        int _id = Random.RandomRange(0, AssetsManager.Instance.sequencePatternPool.Count);
        SequencePatternSO p = AssetsManager.Instance.sequencePatternPool[_id];

        Vector3 spawnVector = StaticParameter.VECTOR_ZERO;
        for (int i = 0; i < p.PATTERN_LIST.Count; i++)
        {
            // Takes the first inactive pool object. A pattern can therefore use at most the 16
            // pooled objects.
            SequenceInput obj = GetActiveSequenceObject;
            spawnVector.x = sequenceTotal * 30f;
            obj.Set(p.PATTERN_LIST[i], spawnVector);
            sequenceTotal++;
        }

        // Counts this pattern as used before the player starts it.
        patternCnt--;

        inputCursor.gameObject.SetActive(true);
        inputCursor.transform.localPosition = sequenceObjectList[sequenceCnt].transform.localPosition;
    }

    //=============================================================================================
    //============================================================================================= CONTROLLER
    //=============================================================================================

    public void InitController() {
        controller = ControllerManager.GET_CONTROLLER;
        ControllerManager.ASSIGN_CONTROLLER(this);
    }

    public void DisableController() {
        isActive = false;
    }

    public void EnableController() {
        isActive = true;
    }

    /// <summary>
    /// Input counts only when this game is active and global control is enabled.
    /// </summary>
    public bool IsControllerActive {
        get {
            return isActive && ControllerManager.CONTROL_ACTIVE;
        }
    }

    public ControllerEnum.ControlType GetControllerType {
        get {
            return ControllerEnum.ControlType.DIAGNOSE_SEQUENCE;
        }
    }

    /// <summary>
    /// Linear scan for the first object not in use. It returns null when all 16 are active.
    /// </summary>
    private SequenceInput GetActiveSequenceObject {
        get
        {
            SequenceInput b = null;
            for(int i = 0; i < SEQUENCE_OBJECT_POOL_COUNT; i++) {
                if(!sequenceObjectList[i].isActive) {
                    b = sequenceObjectList[i];
                    break;
                }
            }
            return b;
        }
    }

    /// <summary>
    /// Returns the first effect that is not playing, or null if every effect is busy.
    /// </summary>
    private SpriteAnimator GetActiveSequenceFX
    {
        get
        {
            SpriteAnimator fx = null;
            for (int i = 0; i < SEQUENCE_OBJECT_POOL_COUNT; i++)
            {
                if (!sequenceFXList[i].IsPlaying)
                {
                    fx = sequenceFXList[i];
                    break;
                }
            }
            return fx;
        }
    }
}
