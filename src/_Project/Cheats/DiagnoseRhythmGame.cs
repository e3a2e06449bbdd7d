/*
 * Runs a timed tap mini game. Objects are taken from a pool of 20, scroll toward an input cue, and
 * must be hit with the matching direction while close to it. StartMiniGame picks a
 * DiagnoseRhythmSetting and a difficulty-filtered pool of pattern assets, and
 * GenerateTapPatternList joins randomly chosen patterns into one timeline. SpawnRhythmObject then
 * walks that timeline one entry per tick. Each frame, Update moves every object, scores a miss for
 * any that pass EXIT_POS, and sends presses to CheckRhythmObjectInGoalArea, which grades each hit
 * by its distance to the cue. When the timeline runs out the state becomes END, objects keep
 * moving and accepting input for three seconds, and then EndMiniGame clears them and completes the
 * score.
 */
using System.Collections.Generic;
using UnityEngine;
using Cynobex.SpritedowAnimator;
using MiniGameEnum;
using DifficultyEnum;
using System;
using AudioEnum;

public class DiagnoseRhythmGame : MiniGame, IControllable
{

    #region Fields

    #region Constant Strings

    private readonly string PERFECT_FX = "FX_TAP_DIAGNOSE_PERFECT";
    private readonly string GOOD_FX = "FX_TAP_DIAGNOSE_GOOD";
    private readonly string BAD_FX = "FX_TAP_DIAGNOSE_BAD";
    private readonly string MISS_FX = "FX_TAP_DIAGNOSE_MISS";

    /// <summary>
    /// These are distances in local units from the cue, used to grade a hit. Anything beyond
    /// BAD_MARGIN but inside the 15-unit window of CheckTapObjectDistance is scored as a miss.
    /// </summary>
    private readonly float PERFECT_MARGIN = 5f;
    private readonly float GOOD_MARGIN = 7f;
    private readonly float BAD_MARGIN = 9f;

    #endregion

    /// <summary>
    /// Twenty pooled objects and twenty pooled effects, created in Init. Every loop over them uses
    /// the fixed count 20.
    /// </summary>
    List<RhythmObject> rhythmObjectList = new List<RhythmObject>();
    List<SpriteAnimator> rhythmFXList = new List<SpriteAnimator>();

    int spawnObjectCnt;
    /// <summary>
    /// Index of the next timeline entry to spawn.
    /// </summary>
    int patternCnt;
    /// <summary>
    /// spawnElapsed counts seconds since the last entry, and spawnRate is the wait before the next
    /// one.
    /// </summary>
    float spawnElapsed;
    float spawnRate;

    /// <summary>
    /// The flattened timeline built by GenerateTapPatternList. Entries whose input is NONE are
    /// rests that only take up time.
    /// </summary>
    List<RhythmPatternData> rhythmPatternList;
    List<RhythmPatternSO> rhythmPatternSOList;

    /// <summary>
    /// The active setting, pointing at one of the three loaded in Init.
    /// </summary>
    DiagnoseRhythmSetting diagnoseRhythmSetting;

    DiagnoseRhythmSetting diagnoseRhythmSettingEasy;
    DiagnoseRhythmSetting diagnoseRhythmSettingNormal;
    DiagnoseRhythmSetting diagnoseRhythmSettingHard;

    #endregion

    #region Unity Inspector Fields

    [SerializeField] RhythmObject rhythmObjectPrefab = default;

    [SerializeField] SpriteAnimator rhythmFXPrefab = default;
    [SerializeField] SpriteAnimator diagnoseSuccessFX = default;
    [SerializeField] SpriteAnimator tapFX = default;

    [SerializeField] Transform rhythmObjectContainer = default;
    [SerializeField] Transform rhythmFXContainer = default;

    /// <summary>
    /// X position past which an object still waiting for input counts as missed.
    /// </summary>
    [SerializeField] float EXIT_POS = default;
    [SerializeField] GameObject quitDiagnoseConfirmation = default;
    [SerializeField] GameObject perfectInputCue = default;

    [SerializeField] SFXID tapSFX = SFXID.NONE;

    #endregion

    #region Debug

    [Header("Debug")]
    [SerializeField] bool testPattern = default;
    [SerializeField] List<RhythmPatternSO> testPatternList = default;
    [SerializeField] DifficultyLevel testDifficulty = default;

    #endregion

    #region Controller Properties

    public ControllerActions controller { get; set; }

    #endregion

    void Start()
    {
        Init();
    }

    protected override void Init()
    {
        base.Init();
        InitController();

        // Objects start inactive, and each one's effect is created alongside it.
        for (int i = 0; i < 20; i++)
        {
            RhythmObject _rhythmObject = Instantiate(rhythmObjectPrefab, rhythmObjectContainer);
            SpriteAnimator _rhythmFX = Instantiate(rhythmFXPrefab, rhythmFXContainer);
            _rhythmObject.gameObject.SetActive(false);
            rhythmObjectList.Add(_rhythmObject);
            rhythmFXList.Add(_rhythmFX);
        }

        // The game object stays hidden until the mini game is started.
        gameObject.SetActive(false);

        //Reset Game to Idle state   
        miniGameState = MiniGameState.NONE;

        // Loaded from Resources. The game reads SPEED, SPAWN_RATE, PATTERN_COUNT and
        // SCORE_MULTIPLIER from whichever of the three StartMiniGame selects.
        diagnoseRhythmSettingEasy = Resources.Load<DiagnoseRhythmSetting>("Settings/MiniGame/RhythmGame/RHYTHM_SETTING_EASY");
        diagnoseRhythmSettingNormal = Resources.Load<DiagnoseRhythmSetting>("Settings/MiniGame/RhythmGame/RHYTHM_SETTING_NORMAL");
        diagnoseRhythmSettingHard = Resources.Load<DiagnoseRhythmSetting>("Settings/MiniGame/RhythmGame/RHYTHM_SETTING_HARD");

        rhythmPatternList = new List<RhythmPatternData>();
    }

    private void GenerateTapPatternList()
    {
        rhythmPatternList.Clear();
        patternCnt = 0;
        List<RhythmPatternData> _tempPatternList;

        int _poolSize;
        int _patternIndex;

        if (!testPattern)
        {
            // Patterns are drawn with replacement and appended whole. For example, with
            // PATTERN_COUNT 3 and patterns A and B of 4 and 6 entries, a draw of A, B, A yields a
            // 14-entry timeline in that order.
            _poolSize = rhythmPatternSOList.Count;
            for (int i = 0; i < diagnoseRhythmSetting.PATTERN_COUNT; i++)
            {
                _patternIndex = UnityEngine.Random.Range(0, _poolSize);
                _tempPatternList = rhythmPatternSOList[_patternIndex].patternList;

                for (int j = 0; j < _tempPatternList.Count; j++)
                {
                    rhythmPatternList.Add(_tempPatternList[j]);
                }
            }
        }
        else
        {
            _poolSize = testPatternList.Count;
            for (int i = 0; i < diagnoseRhythmSetting.PATTERN_COUNT; i++)
            {
                _patternIndex = UnityEngine.Random.Range(0, _poolSize);
                _tempPatternList = testPatternList[_patternIndex].patternList;

                for (int j = 0; j < _tempPatternList.Count; j++)
                {
                    rhythmPatternList.Add(_tempPatternList[j]);
                }
            }
        }
    }

    private void RemoveTapObject()
    {
        for (int i = 0; i < rhythmObjectList.Count; i++)
        {
            rhythmObjectList[i].Remove();
        }
    }

    #region MiniGame Methods

    protected override void StartMiniGame(DiseaseEnum.SymptomDifficulty _diff)
    {
        quitDiagnoseConfirmation.SetActive(false);
        // A spawnRate of 1 brings up the first entry one second after the start; later waits come
        // from the entries themselves.
        spawnRate = 1;

        spawnElapsed = 0;
        spawnObjectCnt = 0;

        // Fallback used if no case below matches.
        diagnoseRhythmSetting = diagnoseRhythmSettingEasy;

        if (!testPattern)
        {
            switch (_diff)
            {
                case DiseaseEnum.SymptomDifficulty.A:
                case DiseaseEnum.SymptomDifficulty.B:
                // SPECIAL is treated as easy in this game.
                case DiseaseEnum.SymptomDifficulty.SPECIAL:
                    //EASY
                    diagnoseRhythmSetting = diagnoseRhythmSettingEasy;
                    rhythmPatternSOList = AssetsManager.Instance.rhythmPatternPool.FindAll(_data => _data.difficulty == DifficultyLevel.EASY);
                    break;
                case DiseaseEnum.SymptomDifficulty.C:
                    //MEDIUM
                    diagnoseRhythmSetting = diagnoseRhythmSettingNormal;
                    rhythmPatternSOList = AssetsManager.Instance.rhythmPatternPool.FindAll(_data => _data.difficulty == DifficultyLevel.MEDIUM);
                    break;
                case DiseaseEnum.SymptomDifficulty.D:
                    //HARD
                    diagnoseRhythmSetting = diagnoseRhythmSettingHard;
                    rhythmPatternSOList = AssetsManager.Instance.rhythmPatternPool.FindAll(_data => _data.difficulty == DifficultyLevel.HARD);
                    break;
            }
        }
        else
        {
            // In test mode the pattern pool is testPatternList, so rhythmPatternSOList isn't
            // assigned here.
            switch (testDifficulty)
            {
                case DifficultyLevel.EASY:
                    diagnoseRhythmSetting = diagnoseRhythmSettingEasy;
                    break;
                case DifficultyLevel.MEDIUM:
                    diagnoseRhythmSetting = diagnoseRhythmSettingNormal;
                    break;
                case DifficultyLevel.HARD:
                    diagnoseRhythmSetting = diagnoseRhythmSettingHard;
                    break;
            }
        }
        GenerateTapPatternList();
        // The score total is the timeline length, rests included, times the setting's multiplier.
        // For example, 14 entries with a multiplier of 15 gives 210.
        miniGameScore.Init(rhythmPatternList.Count * diagnoseRhythmSetting.SCORE_MULTIPLIER);

        // During the tutorial the game stays inactive until TutorialFinish turns it on, but the
        // timeline and score are already prepared.
        if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.DIAGNOSE_RHYTHM) == TutorialEnum.TutorialState.ACTIVE)
        {
            TutorialUI _temp = UIManager.TUTORIAL_UI;
            _temp.OnRemove = TutorialFinish;
            _temp.Call(TutorialEnum.TutorialID.DIAGNOSE_RHYTHM);
        }
        else
        {
            isActive = true;
            ControllerManager.SWITCH_CONTROL(this.GetControllerType);
            miniGameState = MiniGameState.ACTIVE;
        }
    }

    protected override void QuitMiniGame()
    {
        // Tap objects are removed before leaving ACTIVE. The controller return and the completion
        // event, with false as the result, follow after a one second delay.
        RemoveTapObject();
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
        // Clears every object so none keep scrolling after completion.
        RemoveTapObject();
        miniGameState = MiniGameState.END;
        miniGameScore.MiniGameComplete();
    }

    #endregion

    private void TutorialFinish(object s, System.EventArgs e)
    {
        isActive = true;

        miniGameState = MiniGameState.ACTIVE;

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.DIAGNOSE_RHYTHM);
    }

    private void Update()
    {
        // END keeps moving and grading objects already on screen but spawns nothing, which gives
        // the last objects time to be hit before the delayed EndMiniGame.
        switch (miniGameState)
        {
            case MiniGameState.ACTIVE:
                SpawnRhythmObject();
                RhythmObjectUpdate(); //Update Rhythm Object
                RhythmObjectControl();
                break;
            case MiniGameState.END:
                RhythmObjectUpdate(); //Update Rhythm Object
                RhythmObjectControl();
                break;
            case MiniGameState.QUIT_CONFIRMATION:
                QuitDiagnoseConfirmationControl();
                break;
        }
    }

    private void RhythmObjectUpdate()
    {
        for (int i = 0; i < 20; i++)
        {
            // Uses unscaled time, so movement and spawning ignore Time.timeScale.
            rhythmObjectList[i].Move(diagnoseRhythmSetting.SPEED * Time.unscaledDeltaTime);
            // The canReceiveInput check means an object is only counted as missed here while it
            // still accepts input.
            if (rhythmObjectList[i].GetObjectX >= EXIT_POS && rhythmObjectList[i].canReceiveInput)
            {
                InputMiss(rhythmObjectList[i]);
            }
        }
    }

    private void SpawnRhythmObject()
    {
        spawnElapsed += Time.unscaledDeltaTime;
        if (spawnElapsed >= spawnRate)
        {
            // Once the state is END, Update no longer calls this method, so the three second tween
            // is scheduled only once.
            if (patternCnt >= rhythmPatternList.Count)
            {
                miniGameState = MiniGameState.END;
                LeanTween.value(0, 1, 3).setOnComplete(() =>
                {
                    EndMiniGame();
                });

            }
            else
            {
                RhythmPatternData _pattern = rhythmPatternList[patternCnt];
                // NONE entries spawn nothing but still advance the timeline and set the next wait.
                if (_pattern.GetInputID != MiniGameInputID.NONE)
                {
                    RhythmObject _rhythmObject = GetRhythmObject;
                    // If no pooled object is ready, the entry is skipped without spawning, but the
                    // timeline still advances.
                    if (_rhythmObject != null)
                    {
                        _rhythmObject.Spawn(_pattern.GetInputID, 1);
                    }
                }
                // The next wait is scaled by the setting. For example, tickRate 0.5 with
                // SPAWN_RATE 0.8 waits 0.4 s before the next entry.
                spawnRate = _pattern.tickRate * diagnoseRhythmSetting.SPAWN_RATE;
                spawnElapsed = 0;
                patternCnt++;
            }
        }
    }

    #region Player Action

    private void RhythmObjectControl()
    {
        // isActive is set at start or when the tutorial ends, and cleared by DisableController, so
        // presses are ignored until then.
        if (!isActive)
            return;

        // Each direction and its shortcut share one input id, and every pressed button is handled
        // separately.
        if (controller.Left.WasPressed)
        {
            CheckRhythmObjectInGoalArea(MiniGameInputID.LEFT);
        }
        if (controller.Right.WasPressed)
        {
            CheckRhythmObjectInGoalArea(MiniGameInputID.RIGHT);
        }
        if (controller.Up.WasPressed)
        {
            CheckRhythmObjectInGoalArea(MiniGameInputID.TOP);
        }
        if (controller.Down.WasPressed)
        {
            CheckRhythmObjectInGoalArea(MiniGameInputID.DOWN);
        }

        //Shortcut
        if (controller.SHORTCUT_LEFT.WasPressed)
        {
            CheckRhythmObjectInGoalArea(MiniGameInputID.LEFT);
        }
        if (controller.SHORTCUT_RIGHT.WasPressed)
        {
            CheckRhythmObjectInGoalArea(MiniGameInputID.RIGHT);
        }
        if (controller.SHORTCUT_UP.WasPressed)
        {
            CheckRhythmObjectInGoalArea(MiniGameInputID.TOP);
        }
        if (controller.SHORTCUT_DOWN.WasPressed)
        {
            CheckRhythmObjectInGoalArea(MiniGameInputID.DOWN);
        }
    }

    private void QuitDiagnoseConfirmationControl()
    {
        // SILANG ends the game with the current score. BULAT hides the prompt and resumes play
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

    private void InputSuccess(RhythmObject _rhythmObject)
    {
        int _score = 0;

        // Grades by distance to the cue: 4 units scores 15 as perfect, 6 scores 10 as good, 8
        // scores 3 as bad, and 12 falls through to a miss.
        float _distance = Vector2.Distance(_rhythmObject.transform.localPosition, perfectInputCue.transform.localPosition);
        Vector3 _fxSpawnPoint = _rhythmObject.transform.localPosition;

        string _state = PERFECT_FX;
        if (_distance <= PERFECT_MARGIN)
        {
            _score = 15;
            _state = PERFECT_FX;
        }
        else if (_distance <= GOOD_MARGIN)
        {
            _score = 10;
            _state = GOOD_FX;
        }
        else if (_distance <= BAD_MARGIN)
        {
            _score = 3;
            _state = BAD_FX;
        }
        else
        {
            InputMiss(_rhythmObject);
            return;
        }

        SpriteAnimator _fx = GetRhythmFX;
        // If all 20 effects are playing, the hit is still scored, just without an effect.
        if (_fx != null)
        {
            _fx.transform.localPosition = _fxSpawnPoint;
            _fx.PlayStartingAtFrame(_state);
        }

        miniGameScore.AddScore(_score);
        _rhythmObject.Correct();

        Chemist_SFX.PLAY_SFX_UI(correctSFX);
    }

    private void InputMiss(RhythmObject _rhythmObject)
    {
        SpriteAnimator _fx = GetRhythmFX;
        // The miss effect plays at the cue rather than at the object, and each miss costs 5
        // points.
        _fx.transform.localPosition = perfectInputCue.transform.localPosition;
        _fx.PlayStartingAtFrame(MISS_FX);

        miniGameScore.AddScore(-5);
        _rhythmObject.Wrong();
        Chemist_SFX.PLAY_SFX_UI(wrongSFX);
    }

    private void CheckRhythmObjectInGoalArea(MiniGameInputID _tapID)
    {
        bool _actionMade = false;
        RhythmObject _rhythmObject = null;
        // Every active object within range of the cue is graded, so one press can resolve several
        // objects at once, each scored as a hit or a miss by its own direction.
        for (int i = 0; i < 20; i++)
        {
            _rhythmObject = rhythmObjectList[i];

            if (_rhythmObject.isActive) //Only Check active tap objects
            {
                float _objectX = _rhythmObject.GetObjectX;
                MiniGameInputID _objectType = _rhythmObject.GetInputID;
                if (CheckTapObjectDistance(_rhythmObject.transform.localPosition))
                {
                    if (_objectType == _tapID)
                    {
                        InputSuccess(_rhythmObject);
                    }
                    else
                    {
                        InputMiss(_rhythmObject);
                    }
                    // A press near the cue on an object of another direction still counts as an
                    // action, so it is scored as a miss rather than as an empty tap.
                    _actionMade = true;
                }
            }
        }

        // Only when no object was near the cue does the press give the plain tap effect and sound,
        // with no score change.
        if (!_actionMade)
        {
            tapFX.PlayStartingAtFrame();
            Chemist_SFX.PLAY_SFX_UI(tapSFX);
        }

    }

    private bool CheckTapObjectDistance(Vector2 _pos)
    {
        bool _found = false;
        // The 15-unit window is wider than BAD_MARGIN, so a press between 9 and 15 units away
        // still resolves the object, as a miss.
        if (Vector2.Distance(_pos, perfectInputCue.transform.localPosition) < 15)
        {
            _found = true;
        }
        return _found;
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

    public ControllerEnum.ControlType GetControllerType => ControllerEnum.ControlType.DIAGNOSE_RHYTHM;

    #endregion

    #region Rhythm Object Handling

    /// <summary>
    /// Returns the first pooled object whose isReady is true, or null when none is ready.
    /// </summary>
    public RhythmObject GetRhythmObject
    {
        get
        {
            RhythmObject _rhythmObject = null;
            for (int i = 0; i < 20; i++)
            {
                if (rhythmObjectList[i].isReady)
                {
                    _rhythmObject = rhythmObjectList[i];
                    break;
                }
            }
            return _rhythmObject;
        }
    }

    /// <summary>
    /// Returns the first pooled effect that isn't playing, or null if all 20 are busy.
    /// </summary>
    public SpriteAnimator GetRhythmFX
    {
        get
        {
            SpriteAnimator _fx = null;
            for (int i = 0; i < 20; i++)
            {
                if (!rhythmFXList[i].IsPlaying)
                {
                    _fx = rhythmFXList[i];
                    break;
                }
            }
            return _fx;
        }
    }

    #endregion

}
