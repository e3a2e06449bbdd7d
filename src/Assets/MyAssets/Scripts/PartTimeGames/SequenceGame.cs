/*
 * Runs the sequence mini-game: each round shows a random pattern of direction inputs in a pooled
 * row, and the player presses them in order. Call takes the part-time object and, unless the
 * tutorial must show first, enables control. When the start cue ends, the object is set and the
 * first pattern is laid out. In MINI_GAME each frame drains time and checks presses. Finishing a
 * pattern scores, and the object's set-complete event starts the next one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

public class SequenceGame : PartTimeGame, IControllable
{
    private SequenceObject sequenceObject;

    [SerializeField] private SequenceInput sequenceInputPrefab;
    [SerializeField] private Cynobex.SpritedowAnimator.SpriteAnimator sequenceFXPrefab;
    [SerializeField] private Transform sequenceObjectContainer;
    [SerializeField] private Transform sequenceFXContainer;
    private List<SequenceInput> sequenceInputList;
    private List<Cynobex.SpritedowAnimator.SpriteAnimator> sequenceFXList;

    //VALIDATE SEQUENCE PATTERN
    private int sequenceCnt;
    /// <summary>
    /// sequenceCnt is the index of the next expected input and sequenceTotal is the length of the
    /// current pattern; the pattern is done when they meet.
    /// </summary>
    private int sequenceTotal;
    /// <summary>
    /// Size of both pools; Init creates this many inputs and effects once, and every round reuses
    /// them.
    /// </summary>
    private readonly int SEQUENCE_OBJECT_POOL_COUNT = 16;
    private readonly float SEQUENCE_OBJECT_SPACE = 20f;

    [SerializeField] private AudioEnum.SFXID correctSFX;
    [SerializeField] private AudioEnum.SFXID wrongSFX;
    [SerializeField] private AudioEnum.SFXID sequenceCompleteSFX;

    public ControllerActions controller { get; set; }

    private void Start()
    {
        Init();
    }

    protected override void Init()
    {
        base.Init();
        sequenceInputList = new List<SequenceInput>();
        sequenceFXList = new List<Cynobex.SpritedowAnimator.SpriteAnimator>();
        for (int i = 0; i < SEQUENCE_OBJECT_POOL_COUNT; i++)
        {
            SequenceInput obj = Instantiate(sequenceInputPrefab, sequenceObjectContainer);
            Cynobex.SpritedowAnimator.SpriteAnimator fx = Instantiate(sequenceFXPrefab, sequenceFXContainer);
            // Each slot starts hidden, so GetActiveSequenceInput sees it as free.
            obj.Hide();
            sequenceInputList.Add(obj);
            sequenceFXList.Add(fx);
        }

        InitController();
    }

    public override void Call(PartTimeObject _partTimeObject)
    {
        base.Call(_partTimeObject);

        // The cast throws if the object passed in is not a SequenceObject.
        sequenceObject = (SequenceObject)_partTimeObject;
        sequenceObject.OnSetObjectComplete = new EventHandler(OnSetObjectComplete);

        // While the post-office tutorial is active, the tutorial opens after a one-second tween,
        // and control waits until the tutorial UI is removed.
        if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.PART_TIME_POST) == TutorialEnum.TutorialState.ACTIVE)
        {
            LeanTween.value(gameObject, 0f, 1f, 1.0f).setOnComplete(() =>
            {
                TutorialUI temp = UIManager.TUTORIAL_UI;

                temp.OnRemove = new EventHandler(TutorialFinish);
                temp.Call(TutorialEnum.TutorialID.PART_TIME_POST);
            });
        }
        else
        {
            ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.PART_TIME_SEPARATE);
            isActive = true;
        }
    }

    private void TutorialFinish(object s, EventArgs e)
    {
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.PART_TIME_SEPARATE);
        isActive = true;
    }

    protected override void OnStartCueComplete(Cynobex.SpritedowAnimator.BaseAnimator _b)
    {
        // Control goes off while the object sets itself up; the first pattern is laid out here,
        // and later ones come from OnSetObjectComplete.
        base.OnStartCueComplete(_b);
        DisableController();
        sequenceObject.Set();
        SetPattern();
    }

    private void Update()
    {
        // Time drains and presses count only in MINI_GAME; START also covers the gap between a
        // finished pattern and the next.
        switch (partTimeState)
        {
            case PartTimeState.START:
                break;
            case PartTimeState.MINI_GAME:
                TimeDeplete();
                PartTimeControl();
                break;
            case PartTimeState.END:
                break;
            case PartTimeState.SCORE_BOARD:
                // Any of these seven buttons closes the score board.
                if (controller.CONFIRM_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.CANCEL_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.ACTION_1_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.ACTION_2_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.START_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.SELECT_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.ESC_BUTTON.WasPressed) RemoveScoreBoard();
                break;
        }
    }

    private void PartTimeControl()
    {
        // Arrow and shortcut buttons map to the same inputs, with Up mapped to TOP; two presses in
        // one frame are checked one after the other.
        if (controller.Left.WasPressed) { CheckInput(MiniGameEnum.MiniGameInputID.LEFT); }
        if (controller.Down.WasPressed) { CheckInput(MiniGameEnum.MiniGameInputID.DOWN); }
        if (controller.Right.WasPressed) { CheckInput(MiniGameEnum.MiniGameInputID.RIGHT); }
        if (controller.Up.WasPressed) { CheckInput(MiniGameEnum.MiniGameInputID.TOP); }
        if (controller.SHORTCUT_LEFT.WasPressed) { CheckInput(MiniGameEnum.MiniGameInputID.LEFT); }
        if (controller.SHORTCUT_DOWN.WasPressed) { CheckInput(MiniGameEnum.MiniGameInputID.DOWN); }
        if (controller.SHORTCUT_RIGHT.WasPressed) { CheckInput(MiniGameEnum.MiniGameInputID.RIGHT); }
        if (controller.SHORTCUT_UP.WasPressed) { CheckInput(MiniGameEnum.MiniGameInputID.TOP); }
    }

    private void SetPattern()
    {
        // Hiding every slot frees the whole pool, so slots are handed out from index 0 and list
        // index i holds pattern step i, which CheckInput relies on.
        ResetObjects();
        sequenceCnt = 0;
        sequenceTotal = 0;

        int RANDOM_PATTERN = UnityEngine.Random.RandomRange(0, AssetsManager.Instance.sequencePatternPool.Count);
        SequencePatternSO PATTERN = AssetsManager.Instance.sequencePatternPool[RANDOM_PATTERN];

        Vector3 inputPosition = StaticParameter.VECTOR_ZERO;
        for (int i = 0; i < PATTERN.PATTERN_LIST.Count; i++)
        {
            SequenceInput newSequenceInput = GetActiveSequenceInput;
            // Inputs sit left to right at x 0, 20, 40 and so on.
            inputPosition.x = sequenceTotal * SEQUENCE_OBJECT_SPACE;
            newSequenceInput.Set(PATTERN.PATTERN_LIST[i], inputPosition);
            sequenceTotal++;
        }

        // Moves the row left by half its width to center it: 3 inputs span 0 to 40, giving -20; 4
        // span 0 to 60, giving -30; 5 span 0 to 80, giving -40. Other lengths leave the container
        // where it was.
        switch (sequenceTotal)
        {
            case 3:
                sequenceObjectContainer.localPosition = new Vector3(-20, 0, -5);
                break;
            case 4:
                sequenceObjectContainer.localPosition = new Vector3(-30, 0, -5);
                break;
            case 5:
                sequenceObjectContainer.localPosition = new Vector3(-40, 0, -5);
                break;
        }
    }

    private void ResetObjects()
    {
        for (int i = 0; i < SEQUENCE_OBJECT_POOL_COUNT; i++)
        {
            sequenceInputList[i].Hide();
        }
    }

    private void CheckInput(MiniGameEnum.MiniGameInputID _id)
    {
        // Only the input at the current position can match; any other direction counts as wrong.
        if (sequenceInputList[sequenceCnt].GetInputID == _id)
        {
            Cynobex.SpritedowAnimator.SpriteAnimator fx = GetActiveSequenceFX;
            fx.transform.localPosition = sequenceInputList[sequenceCnt].transform.localPosition;
            fx.PlayStartingAtFrame(0, true, false);
            sequenceInputList[sequenceCnt].Correct();

            sequenceCnt++;
            // The second argument tells the object whether this was the pattern's last input.
            sequenceObject.ChangeSprite(sequenceCnt, sequenceCnt >= sequenceTotal);
            Chemist_SFX.PLAY_SFX_UI(correctSFX);

            if (sequenceCnt >= sequenceTotal)
            {
                // Leaving MINI_GAME stops presses and time drain until OnSetObjectComplete starts
                // the next pattern.
                partTimeState = PartTimeState.START;
                IncreaseScore();
                Chemist_SFX.PLAY_SFX_UI(sequenceCompleteSFX);
            }
        }
        else
        {
            Chemist_SFX.PLAY_SFX_UI(wrongSFX);
            // A wrong press costs time but keeps the progress made through the pattern.
            TimePenalty();
        }
    }

    private void OnSetObjectComplete(object s, EventArgs e)
    {
        // After the game has ended, a late set-complete event does not restart play.
        if (partTimeState == PartTimeState.END) return;
        partTimeState = PartTimeState.MINI_GAME;
        SetPattern();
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

    /// <summary>
    /// Control needs both this game's flag and the global control switch.
    /// </summary>
    public bool IsControllerActive => isActive && ControllerManager.CONTROL_ACTIVE;
    public ControllerEnum.ControlType GetControllerType => ControllerEnum.ControlType.PART_TIME_SEQUENCE;

    /// <summary>
    /// Returns the first slot not in use, or null when all sixteen are in use.
    /// </summary>
    private SequenceInput GetActiveSequenceInput
    {
        get
        {
            SequenceInput _fx = null;
            for (int i = 0; i < SEQUENCE_OBJECT_POOL_COUNT; i++)
            {
                if (!sequenceInputList[i].isActive)
                {
                    _fx = sequenceInputList[i];
                    break;
                }
            }
            return _fx;
        }
    }

    /// <summary>
    /// Returns the first effect that is not playing, or null when all sixteen are playing.
    /// </summary>
    private Cynobex.SpritedowAnimator.SpriteAnimator GetActiveSequenceFX
    {
        get
        {
            Cynobex.SpritedowAnimator.SpriteAnimator _sequenceFX = null;
            for (int i = 0; i < SEQUENCE_OBJECT_POOL_COUNT; i++)
            {
                if (!sequenceFXList[i].IsPlaying)
                {
                    _sequenceFX = sequenceFXList[i];
                    break;
                }
            }
            return _sequenceFX;
        }
    }
}
