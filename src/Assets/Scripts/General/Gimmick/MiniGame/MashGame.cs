/*
 * Runs a button-mashing part-time mini-game on top of PartTimeGame's shared timer, cue and
 * score-board flow. In the MINI_GAME state, each SILANG press plays a pooled hit effect and a
 * sound, tells the MashObjectTools target to mash, and adds the target's current speed level to a
 * running mash value. Reaching the target value while at top speed scores one goal. The target
 * reports speed changes through OnSpeedUpdate, which swaps the hint animation, and Update uses the
 * same speed level to toggle the player's sweating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using TMPro;
using Cynobex.SpritedowAnimator;
using InControl;

public class MashGame : PartTimeGame, IControllable
{
    /// <summary>
    /// Animation names passed to mashHintAnim.Play; the fast one is used only for speed level 3.
    /// </summary>
    private readonly string MASH_NORMAL = "UI_ANIM_MASH_NORMAL";
    private readonly string MASH_FAST   = "UI_ANIM_MASH_FAST";

    /// <summary>
    /// Sums the speed level of each mash since the last point. It is reset to zero when play
    /// starts, after the tutorial, and whenever a point is scored.
    /// </summary>
    private int mashValue = 0;
    private MashObjectTools mashObjectTarget;

    [SerializeField]
    private SpriteAnimator mashHintAnim;

    [SerializeField]
    private int mashTarget;

    [Header("FX")]
    [SerializeField] protected Transform FXContainer;
    [SerializeField] private SpriteAnimator buttonHitFXPrefab;
    private List<SpriteAnimator> buttonHitFXList;
    /// <summary>
    /// Size of the hit-effect pool built in Init; GetButtonHitFX scans exactly this many entries.
    /// </summary>
    private const int FX_POOL = 10;
    private bool isInitialized;

    [SerializeField] private AudioEnum.SFXID grindSuccessSFX;

    private void Awake()
    {
        Init();
    }

    protected override void Init()
    {
        // Both this Awake and the base Start call Init. The flag stops the effect pool from being
        // built twice and stops the base from adding a second ready-animation listener.
        if (isInitialized) return;
        isInitialized = true;
        base.Init();
        buttonHitFXList = new List<SpriteAnimator>();
        for (int i = 0; i < FX_POOL; i++)
        {
            SpriteAnimator fx = Instantiate(buttonHitFXPrefab, FXContainer);
            buttonHitFXList.Add(fx);
        }

        InitController();
    }

    public override void Call(PartTimeObject _partTimeObject)
    {
        base.Call(_partTimeObject);
        mashObjectTarget = (MashObjectTools)_partTimeObject;
        mashObjectTarget.OnSpeedUpdate = OnSpeedUpdate;
        mashObjectTarget.ResetGoods();

        // Play tutorial
        if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.PART_TIME_CHURCH) == TutorialEnum.TutorialState.ACTIVE)
        {
            // While the church tutorial is active, control switching is deferred. A one-second
            // tween opens the tutorial, and TutorialFinish does the switch when the tutorial is
            // removed.
            LeanTween.value(gameObject, 0f, 1f, 1f).setOnComplete(Delegate);
            void Delegate()
            {
                TutorialUI t = UIManager.TUTORIAL_UI;
                t.OnRemove = TutorialFinish;
                t.Call(TutorialEnum.TutorialID.PART_TIME_CHURCH);
            }
            return;
        }

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.PART_TIME_MASH);
        isActive = true;
        mashValue = 0;
    }

    private void TutorialFinish(object s, System.EventArgs e)
    {
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.PART_TIME_MASH);
        isActive = true;
        mashValue = 0;
        World.PAUSE = true;
    }

    private void Update()
    {
        switch (partTimeState)
        {
            case PartTimeState.MINI_GAME:
                TimeDeplete();
                MashControl();
                break;

            case PartTimeState.SCORE_BOARD:
                // RemoveScoreBoard returns early once the state is NONE, so several of these
                // buttons pressed in the same frame close the board only once.
                if (controller.CONFIRM_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.CANCEL_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.ACTION_1_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.ACTION_2_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.START_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.SELECT_BUTTON.WasPressed) RemoveScoreBoard();
                if (controller.ESC_BUTTON.WasPressed) RemoveScoreBoard();
                break;
        }

        if(isActive)
        {
            // Speed 3 or more starts sweating and speed 1 or less stops it; at speed 2 the
            // previous state is kept.
            if (mashObjectTarget.GetSpeedID >= 3)
                playerCharacter.isSweating = true;

            if (mashObjectTarget.GetSpeedID <= 1)
                playerCharacter.isSweating = false;
        }
    }

    private void MashControl()
    {
        if (controller.SILANG.WasPressed)
        {
            GetButtonHitFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);
            Chemist_SFX.PLAY_SFX_UI(grindSuccessSFX);
            mashObjectTarget.Mash();
            // Speed is read after Mash, so the press counts at the updated level. Example: with
            // mashTarget 20 and speed held at 3, the seventh press brings mashValue to 21 and
            // scores.
            mashValue += mashObjectTarget.GetSpeedID;

            // Target Reach
            if (mashValue >= mashTarget && mashObjectTarget.GetSpeedID >= 3)
            {
                // Both conditions must hold, so a total already past the target at a slower speed
                // waits until speed climbs back to 3 or more.
                IncreaseScore();
            }
        }
    }

    protected override void IncreaseScore()
    {
        base.IncreaseScore();
        // Passes the goal count already raised by the base call, then restarts mashValue from zero
        // for the next point.
        mashObjectTarget.IncreaseGoods(goalCounter.GetCurrent);
        mashValue = 0;
    }

    private void ResumeGame()
    {
        DeactivateCamera();
        gameObject.SetActive(false);
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
    }

    private void OnSpeedUpdate(object s, System.EventArgs e)
    {
        // The sender carries the new speed level as a boxed int. Levels 0 and 1 play the normal
        // animation with the first animation entry at 30 FPS, level 2 sets it to 60 FPS, level 3
        // switches to the fast animation, and any other value leaves the hint unchanged.
        int id = (int)s;
        switch (id)
        {
            case 0:
                mashHintAnim.Play(MASH_NORMAL, false, false, LoopType.repeat);
                mashHintAnim.animations[0].FPS = 30;
                break;

            case 1:
                mashHintAnim.Play(MASH_NORMAL, false, false, LoopType.repeat);
                mashHintAnim.animations[0].FPS = 30;
                break;

            case 2:
                mashHintAnim.Play(MASH_NORMAL, false, false, LoopType.repeat);
                mashHintAnim.animations[0].FPS = 60;
                break;

            case 3:
                mashHintAnim.Play(MASH_FAST, false, false, LoopType.repeat);
                break;
        }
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

    /// <summary>
    /// Input counts only when this game is active and the controller manager has control enabled.
    /// </summary>
    public bool IsControllerActive { get { return isActive && ControllerManager.CONTROL_ACTIVE; } }

    public ControllerEnum.ControlType GetControllerType { get { return ControllerEnum.ControlType.PART_TIME_MASH; } }

    //FX
    public SpriteAnimator GetButtonHitFX
    {
        get
        {
            // Returns the first pooled effect that is not playing, or null when all FX_POOL
            // effects are busy.
            SpriteAnimator fx = null;
            for (int i = 0; i < FX_POOL; i++)
            {
                if (!buttonHitFXList[i].IsPlaying)
                {
                    fx = buttonHitFXList[i];
                    break;
                }
            }

            return fx;
        }
    }
}
