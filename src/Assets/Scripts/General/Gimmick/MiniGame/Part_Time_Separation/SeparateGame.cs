/*
 * Runs a sorting part-time mini-game on PartTimeGame's shared flow, where each item shown by
 * SeparateObject must be sent left (0) or right (1). A correct choice scores a goal and a wrong
 * one costs a second of time. Input is locked when play begins and after each choice. It reopens
 * only when SeparateObject reports through OnSetObjectComplete that the next item is set, unless
 * the round has ended.
 */
using System;
using UnityEngine;
using Cinemachine;
using TMPro;
using Cynobex.SpritedowAnimator;
using InControl;

public class SeparateGame : PartTimeGame, IControllable
{
    private SeparateObject separateObject;
    private bool isInitialized;
    [SerializeField] private AudioEnum.SFXID correctSFX;
    [SerializeField] private AudioEnum.SFXID wrongSFX;

    private void Awake()
    {
        Init();
    }

    protected override void Init()
    {
        // Awake and the base Start both call Init, and the flag keeps the ready-animation listener
        // and controller registration from being added twice.
        if (isInitialized) return;
        isInitialized = true;
        base.Init();

        InitController();
    }

    public override void Call(PartTimeObject _partTimeObject)
    {
        base.Call(_partTimeObject);
        separateObject = (SeparateObject)_partTimeObject;

        separateObject.OnSetObjectComplete = OnSetObjectComplete;

        // Play tutorial
        if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.PART_TIME_POLICE) == TutorialEnum.TutorialState.ACTIVE)
        {
            // With the police tutorial active, control switching waits for TutorialFinish, which
            // runs when the tutorial UI is removed.
            LeanTween.value(gameObject, 0f, 1f, 1f).setOnComplete(Delegate);
            void Delegate()
            {
                TutorialUI t = UIManager.TUTORIAL_UI;
                t.OnRemove = TutorialFinish;
                t.Call(TutorialEnum.TutorialID.PART_TIME_POLICE);
            }
            return;
        }

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.PART_TIME_SEPARATE);
        isActive = true;
    }

    private void TutorialFinish(object s, System.EventArgs e)
    {
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.PART_TIME_SEPARATE);
        isActive = true;
        World.PAUSE = true;
    }

    protected override void OnStartCueComplete(BaseAnimator _b)
    {
        base.OnStartCueComplete(_b);
        // Input stays locked until the first item is set and OnSetObjectComplete enables it.
        DisableController();
        separateObject.SetObject();
    }

    private void Update()
    {
        switch (partTimeState)
        {
            case PartTimeState.MINI_GAME:
                TimeDeplete();
                PartTimeControl();
                break;

            case PartTimeState.SCORE_BOARD:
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
        if (!isActive) return;

        // Arrow and shortcut inputs map to the same two choices: 0 for left and 1 for right.
        if (controller.Left.WasPressed)
        {
            separateObject.MoveObject(0);
            CheckObject(0);
            // Locks input after a choice until OnSetObjectComplete reopens it.
            DisableController();
        }

        if (controller.Right.WasPressed)
        {
            separateObject.MoveObject(1);
            CheckObject(1);
            DisableController();
        }

        // Alt Input
        if (controller.SHORTCUT_LEFT.WasPressed)
        {
            separateObject.MoveObject(0);
            CheckObject(0);
            DisableController();
        }

        if (controller.SHORTCUT_RIGHT.WasPressed)
        {
            separateObject.MoveObject(1);
            CheckObject(1);
            DisableController();
        }
    }

    private void CheckObject(int _id)
    {
        // A match with the current item's ID scores through the base IncreaseScore, which may end
        // the round; a mismatch calls TimePenalty.
        int targetID = separateObject.GetObjectID;
        if (_id == targetID)
        {
            // Correct
            Chemist_SFX.PLAY_SFX_UI(correctSFX);
            IncreaseScore();
        }
        else
        {
            // Fail
            Chemist_SFX.PLAY_SFX_UI(wrongSFX);
            TimePenalty();
        }
    }

    private void OnSetObjectComplete(object s, EventArgs e)
    {
        // After EndCue the state is END, so an item set late does not unlock input.
        if (partTimeState == PartTimeState.END) return;

        EnableController();
    }

    // Controller
    public ControllerActions controller { get; set; }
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

    public bool IsControllerActive { get { return isActive && ControllerManager.CONTROL_ACTIVE; } }

    public ControllerEnum.ControlType GetControllerType { get { return ControllerEnum.ControlType.PART_TIME_SEPARATE; } }
}

/// <summary>
/// Serializable pair of a reward amount and its reward ID, which Set assigns together.
/// </summary>
[System.Serializable]
public class PartTimeRewardData
{
    public int reward;
    public PartTimeReward.PartTimeRewardID rewardID;

    public void Set(int _reward, PartTimeReward.PartTimeRewardID _rewardID) { reward = _reward; rewardID = _rewardID; }
}
