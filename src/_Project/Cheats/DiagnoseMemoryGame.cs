/*
 * Runs a repeat-the-sequence mini game. A random pattern of directions is shown one step at a time
 * on four inputs, and the player must then press the same directions in order. StartMiniGame picks
 * the pattern length and timing from the difficulty, then either starts a round or waits for the
 * tutorial, whose removal calls TutorialFinish. Update drives a small state machine: DEMO plays
 * the pattern back, NONE blocks input during pauses, and PLAY sends presses to CheckInput, which
 * consumes the pattern from its front. Enough completed patterns or enough mistakes call
 * EndMiniGame; any other outcome schedules GenerateMemoryPattern after a one second LeanTween
 * delay.
 */
using System.Collections.Generic;
using UnityEngine;
using Cynobex.SpritedowAnimator;
using AudioEnum;

public class DiagnoseMemoryGame : MiniGame, IControllable
{
    /// <summary>
    /// DEMO plays the pattern back and PLAY accepts answers. NONE is a pause in which the demo
    /// branch is skipped and CheckInput ignores presses.
    /// </summary>
    private enum MemoryState
    {
        NONE, DEMO, PLAY
    }

    /// <summary>
    /// Number of completed patterns needed to finish. StartMiniGame copies it into
    /// memorySuccessCount, except on SPECIAL, where one round is enough.
    /// </summary>
    private const int MEMORY_SUCCESS_COUNT = 3;
    /// <summary>
    /// Number of wrong presses allowed before the game ends: the second mistake ends it. Each
    /// mistake reveals the next sprite in failSpriteList.
    /// </summary>
    private const int MEMORY_FAIL_COUNT = 2;

    #region Fields
    private MemoryState memoryState;

    [SerializeField] private List<MemoryInput> inputList;
    [SerializeField] private MemoryInputCounter memoryAnswerCounter;

    /// <summary>
    /// The pattern, stored as input indexes 0 to 3. The demo reads it by memoryID, and CheckInput
    /// removes the head on each correct press, so an empty list means the round is won.
    /// </summary>
    private List<int> memoryPatternList;
    /// <summary>
    /// Ten pooled hit effects, reused through GetButtonHitFX so that presses in quick succession
    /// each get their own animation.
    /// </summary>
    private List<SpriteAnimator> buttonHitFXList;

    /// <summary>
    /// Index of the next pattern step to demo; GenerateMemoryPattern resets it to 0.
    /// </summary>
    private int memoryID;
    private int memorySuccessCount;

    /// <summary>
    /// Seconds since the last demo step, accumulated from Time.deltaTime.
    /// </summary>
    private float timeElapsed;

    [SerializeField] private float demoDelay;
    [SerializeField] private float blinkDelay;

    [SerializeField] private int memoryInputCount;

    private int successCount;
    private int failCount;

    #endregion
    #region Unity Inspector Fields

    [SerializeField] private SpriteAnimator buttonHitFXPrefab = default;
    [SerializeField] private SpriteAnimator successFX = default;
    [SerializeField] private SpriteAnimator failFX = default;

    [SerializeField] private Transform buttonHitFXContainer = default;

    [SerializeField] private GameObject quitDiagnoseConfirmation = default;
    [SerializeField] private List<GameObject> failSpriteList = default;

    [SerializeField] private SFXID demoSFX = SFXID.NONE;
    [SerializeField] private SFXID combinationCorrectSFX = SFXID.NONE;

    #endregion
    #region Controller Properties

    public ControllerActions controller { get; set; }

    #endregion

    private void Awake()
    {
        Init();
    }

    protected override void Init()
    {
        base.Init();
        InitController();

        buttonHitFXList = new List<SpriteAnimator>();
        // The pool size must match the 10 entries that GetButtonHitFX scans.
        for (int i = 0; i < 10; i++)
        {
            SpriteAnimator _fx = Instantiate(buttonHitFXPrefab, buttonHitFXContainer);
            buttonHitFXList.Add(_fx);
        }

        memoryPatternList = new List<int>();
        memoryState = MemoryState.DEMO;
    }

    void Update()
    {
        // DisableController and EnableController toggle isActive, so nothing runs here while
        // control is handed elsewhere.
        if (!isActive)
            return;

        switch (miniGameState)
        {
            case MiniGameState.ACTIVE:
                MemoryUpdate();
                break;

            case MiniGameState.QUIT_CONFIRMATION:
                QuitDiagnoseConfirmationControl();
                break;
        }
    }

    private void MemoryUpdate()
    {
        switch (memoryState)
        {
            case MemoryState.DEMO:

                // The timer restarts at every step. With demoDelay 0.8, the first step shows about
                // 0.8 s after the round starts and each later step 0.8 s after the previous one.
                timeElapsed += Time.deltaTime;

                if (timeElapsed > demoDelay)
                {
                    inputList[memoryPatternList[memoryID]].Demo(blinkDelay);
                    timeElapsed = 0;

                    Chemist_SFX.PLAY_SFX_UI(demoSFX);
                    memoryID++;
                    if (memoryID >= memoryPatternList.Count)
                    {
                        // Switching to NONE stops the demo branch from indexing past the end of
                        // the pattern while the one second tween runs. Only after the tween do the
                        // four inputs become pressable and the answer counter get set to the
                        // pattern length.
                        memoryState = MemoryState.NONE;
                        LeanTween.value(0, 1, 1).setOnComplete(() =>
                        {
                            // Only the first four inputs are used, matching the 0 to 3 range of
                            // the pattern values.
                            for (int i = 0; i < 4; i++)
                            {
                                inputList[i].active = true;
                            }

                            memoryState = MemoryState.PLAY;
                            memoryAnswerCounter.Set(memoryPatternList.Count);
                        });
                    }
                }

                break;

            case MemoryState.PLAY:
                MemoryGameControl();
                break;
        }
    }

    private void GenerateMemoryPattern()
    {
        for (int i = 0; i < 4; i++)
        {
            // Inputs are disabled so they can't be pressed during the demo.
            inputList[i].active = false;
        }

        memoryAnswerCounter.Hide();

        memoryPatternList.Clear();
        int _tempData = 0;

        for (int i = 0; i < memoryInputCount; i++)
        {
            // Random.Range with ints excludes the upper bound, so each step is 0, 1, 2 or 3, and
            // repeats are allowed.
            _tempData = Random.Range(0, 4);
            memoryPatternList.Add(_tempData);
        }

        memoryID = 0;
        timeElapsed = 0;

        // Setting DEMO last, after memoryID and the timer are reset, restarts playback from step
        // 0.
        memoryState = MemoryState.DEMO;
    }

    #region MiniGame Methods

    protected override void StartMiniGame(DiseaseEnum.SymptomDifficulty _diff)
    {
        // These defaults apply if the difficulty matches none of the cases below.
        memoryInputCount = 3;
        demoDelay = 1;
        blinkDelay = 0.5f;
        memorySuccessCount = MEMORY_SUCCESS_COUNT;
        switch (_diff)
        {
            case DiseaseEnum.SymptomDifficulty.A:
            case DiseaseEnum.SymptomDifficulty.B:
                //EASY
                memoryInputCount = 3;
                demoDelay = 1;
                blinkDelay = 0.5f;
                break;
            case DiseaseEnum.SymptomDifficulty.C:
                //MEDIUM
                memoryInputCount = 4;
                demoDelay = 0.8f;
                blinkDelay = 0.4f;
                break;
            case DiseaseEnum.SymptomDifficulty.D:
                //HARD
                memoryInputCount = 5;
                demoDelay = 0.6f;
                blinkDelay = 0.3f;
                break;
            case DiseaseEnum.SymptomDifficulty.SPECIAL:
                //SPECIAL
                memoryInputCount = 1;
                demoDelay = 1;
                blinkDelay = 0.5f;
                memorySuccessCount = 1;
                break;
        }

        // While the tutorial is active, setup is deferred. TutorialFinish runs the score init,
        // state change, control switch and first pattern once the tutorial is removed.
        if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.DIAGNOSE_MEMORY) == TutorialEnum.TutorialState.ACTIVE)
        {
            TutorialUI _temp = UIManager.TUTORIAL_UI;
            _temp.OnRemove = TutorialFinish;
            _temp.Call(TutorialEnum.TutorialID.DIAGNOSE_MEMORY);
        }
        else
        {
            miniGameScore.Init(memorySuccessCount);
            miniGameState = MiniGameState.ACTIVE;

            ControllerManager.SWITCH_CONTROL(this.GetControllerType);

            GenerateMemoryPattern();
            quitDiagnoseConfirmation.SetActive(false);

        }


        // This runs in both branches, so the fail marks and counters are reset even when the
        // tutorial delays the first round.
        for (int i = 0; i < failSpriteList.Count; i++)
        {
            failSpriteList[i].SetActive(false);
        }
        successCount = 0;
        failCount = 0;
    }

    protected override void QuitMiniGame()
    {
        // Leaving ACTIVE stops Update from reading input during the one second delay. After that
        // delay, control is returned and the completion event is raised with false.
        miniGameState = MiniGameState.NONE;
        quitDiagnoseConfirmation.SetActive(false);
        LeanTween.value(0, 1, 1).setOnComplete(() =>
        {
            ControllerManager.RETURN_TO_PREVIOUS_CONTROL();

            //Send event to diagnose manager
            OnMiniGameComplete?.Invoke(false, System.EventArgs.Empty);
        });
    }

    protected override void EndMiniGame()
    {
        miniGameState = MiniGameState.END;

        miniGameScore.MiniGameComplete();
    }

    #endregion

    /// <summary>
    /// Repeats the non-tutorial branch of StartMiniGame, except that it leaves the quit
    /// confirmation as it is.
    /// </summary>
    private void TutorialFinish(object s, System.EventArgs e)
    {
        miniGameScore.Init(memorySuccessCount);
        miniGameState = MiniGameState.ACTIVE;

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.DIAGNOSE_MEMORY);

        GenerateMemoryPattern();

    }

    #region Player Actions

    private void MemoryGameControl()
    {
        // Down, Right, Up and Left map to inputs 0, 1, 2 and 3, and the shortcut buttons use the
        // same mapping. Each pressed button is checked separately, so two presses in one frame
        // count as two answers.
        if (controller.Down.WasPressed)
        {
            CheckInput(0);
        }
        if (controller.Right.WasPressed)
        {
            CheckInput(1);
        }
        if (controller.Up.WasPressed)
        {
            CheckInput(2);
        }
        if (controller.Left.WasPressed)
        {
            CheckInput(3);
        }

        //Shortcut
        if (controller.SHORTCUT_DOWN.WasPressed)
        {
            CheckInput(0);
        }
        if (controller.SHORTCUT_RIGHT.WasPressed)
        {
            CheckInput(1);
        }
        if (controller.SHORTCUT_UP.WasPressed)
        {
            CheckInput(2);
        }
        if (controller.SHORTCUT_LEFT.WasPressed)
        {
            CheckInput(3);
        }
    }

    private void CheckInput(int _value)
    {
        // NONE covers the pause after a mistake and the pause between the demo and play.
        if (memoryState == MemoryState.NONE)
            return;

        // After the last correct step, the state stays PLAY until the delayed
        // GenerateMemoryPattern runs; this check rejects presses in that gap.
        if (memoryPatternList.Count <= 0)
            return;

        MemoryInput _input = inputList[_value];
        // The hit effect plays at the pressed input's position whether or not the answer is right.
        SpriteAnimator _fx = GetButtonHitFX;
        _fx.transform.localPosition = _input.transform.localPosition;
        _fx.PlayStartingAtFrame(0, true);


        // Only the head of the list is compared. For example, pattern [2, 0, 3] needs Up, then
        // Down, then Left, and the list shrinks to [0, 3], [3] and then [] as each press matches.
        if (memoryPatternList[0] == _value)
        {
            inputList[_value].Correct();
            memoryAnswerCounter.Correct();
            memoryPatternList.RemoveAt(0);
            Chemist_SFX.PLAY_SFX_UI(correctSFX);
            if (memoryPatternList.Count <= 0)
            {
                Chemist_SFX.PLAY_SFX_UI(combinationCorrectSFX);
                // Adds one point per completed pattern, measured against the total passed to
                // miniGameScore.Init.
                miniGameScore.AddScore(1f);
                successFX.PlayStartingAtFrame();
                successCount++;
                if (successCount >= memorySuccessCount)
                {
                    EndMiniGame();
                }
                else
                {
                    LeanTween.value(0, 1, 1).setOnComplete(() =>
                    {
                        GenerateMemoryPattern();
                    });
                }

            }
        }
        else
        {
            // Any wrong press ends the round at once. The pattern is discarded and, unless the
            // game ends, a new one is generated rather than the same one replayed.
            memoryState = MemoryState.NONE;
            failFX.PlayStartingAtFrame();
            Chemist_SFX.PLAY_SFX_UI(wrongSFX);

            for (int i = 0; i < 4; i++)
            {
                inputList[i].Wrong();
            }

            // failCount is used as the index before it is incremented, so the first mistake shows
            // sprite 0.
            failSpriteList[failCount].SetActive(true);
            failCount++;
            if (failCount >= MEMORY_FAIL_COUNT)
            {
                EndMiniGame();
            }
            else
            {
                LeanTween.value(0, 1, 1).setOnComplete(() =>
                {
                    GenerateMemoryPattern();
                });
            }
        }
    }

    private void QuitDiagnoseConfirmationControl()
    {
        // SILANG ends the game with the score so far. BULAT closes the prompt and resumes play
        // after a 0.5 s pause in NONE.
        if (controller.SILANG.WasPressed)
        {
            EndMiniGame();
        }
        if (controller.BULAT.WasPressed)
        {
            miniGameState = MiniGameState.NONE;
            quitDiagnoseConfirmation.SetActive(false);
            LeanTween.value(0, 1, 0.5f).setOnComplete(() =>
            {
                miniGameState = MiniGameState.ACTIVE;
            });
        }
    }

    #endregion

    #region IControllable Methods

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

    /// <summary>
    /// True only when this game is enabled and the manager's control is active.
    /// </summary>
    public bool IsControllerActive => isActive && ControllerManager.CONTROL_ACTIVE;

    public ControllerEnum.ControlType GetControllerType => ControllerEnum.ControlType.DIAGNOSE_MEMORY;

    #endregion

    /// <summary>
    /// Returns the first of the ten pooled effects that isn't playing, or null when all ten are
    /// busy.
    /// </summary>
    public SpriteAnimator GetButtonHitFX
    {
        get
        {
            SpriteAnimator _fx = null;
            for (int i = 0; i < 10; i++)
            {
                if (!buttonHitFXList[i].IsPlaying)
                {
                    _fx = buttonHitFXList[i];
                    break;
                }
            }
            return _fx;
        }
    }

}
