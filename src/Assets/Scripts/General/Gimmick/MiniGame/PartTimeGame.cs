/*
 * Provides the shared flow of a timed part-time mini-game, which subclasses drive from their own
 * Update. Call places the game below the player, pauses the world, loads time and goal from
 * PartTimeSetting, and starts the objective cue; when the ready animation ends, the state moves to
 * MINI_GAME after a short delay. The round ends through EndCue when the timer runs out or the goal
 * count reaches its target, then shows a happy or sad reaction and the score board. Closing the
 * board transitions back to normal play, pays the reward on success and raises OnPartTimeComplete.
 */
using System;
using UnityEngine;
using Cinemachine;
using TMPro;
using Cynobex.SpritedowAnimator;

public class PartTimeGame : MonoBehaviour
{
    /// <summary>
    /// Call places this object this many units below the player in y and the same amount lower in
    /// z.
    /// </summary>
    private const float MINI_GAME_Y_OFFSET = 10;

    /// <summary>
    /// Round progression: START during the objective cue, MINI_GAME while input and timer run, END
    /// during the result reaction, SCORE_BOARD until dismissed, and NONE when idle.
    /// </summary>
    protected enum PartTimeState { NONE, START, MINI_GAME, END, SCORE_BOARD}
    protected PartTimeState partTimeState;

    protected PlayerCharacter playerCharacter;

    /// <summary>
    /// Input gate read by subclasses; cleared by EndCue and on leaving the game.
    /// </summary>
    protected bool isActive;

    [Header("Container")]
    [SerializeField] protected GameObject miniGameContainer;

    [Header("Ready Anim")]
    [SerializeField] private SpriteAnimator readyAnim;
    [SerializeField] private AudioEnum.SFXID readySetGoSFX;

    [Header("Score")]
    [SerializeField] protected TargetCounter goalCounter;
    [SerializeField] private SpriteAnimator targetReachFX;
    [SerializeField] private PartTimeScoreBoard scoreBoard;

    [Header("Timer")]
    [SerializeField] private TextMeshProUGUI timerTxt;
    protected float timer;

    [Header("Objective")]
    [SerializeField] private GameObject objectiveContainer;
    [SerializeField] private tk2dSlicedSprite objectiveBG;
    [SerializeField] private TextMeshProUGUI objectiveTxt;

    [Header("Setting")]
    [SerializeField] private PartTimeSetting partTimeSetting;

    [Header("Camera")]
    [SerializeField] private CinemachineVirtualCamera miniGameVCam;
    [SerializeField] private CinemachineVirtualCamera miniGameUIVCam;
    public System.EventHandler OnPartTimeComplete;

    [Header("Mini Game ID")]
    [SerializeField] protected MiniGameEnum.MiniGameID miniGameID;

    [SerializeField] private AudioEnum.SFXID successSFX;
    [SerializeField] private AudioEnum.SFXID failSFX;
    [SerializeField] private AudioEnum.SFXID completeFX;
    [SerializeField] private AudioEnum.SFXID rewardPopUpSFX;
    [SerializeField] private AudioEnum.SFXID rewardRemoveSFX;

    private void Start()
    {
        Init();
    }

    protected virtual void Init()
    {
        // The end of the ready animation is what moves the round into play through
        // OnStartCueComplete.
        readyAnim.AddCustomEventAtEnd().AddListener(OnStartCueComplete);
    }

    public virtual void Call(PartTimeObject _partTimeObject)
    {
        gameObject.SetActive(true);

        _partTimeObject.Call();

        UIManager.GAME_HUD.ForceHide();
        miniGameContainer.SetActive(false);
        isActive = true;

        // The player is looked up on first use and cached for later rounds.
        if (playerCharacter == null)
        {
            playerCharacter = (PlayerCharacter)World.GET_PLAYER;
        }

        playerCharacter.SetDirection(GlobalEnum.Direction.Bottom);

        ActivateCamera();
        Vector3 p = playerCharacter.transform.localPosition;
        p.y -= MINI_GAME_Y_OFFSET;
        p.z -= MINI_GAME_Y_OFFSET;
        transform.localPosition = p;

        World.PAUSE = true;

        // Init Parameter
        InitTimer(partTimeSetting.TIME);
        // Time and target come from the serialized setting, so each round starts with the same
        // limits.
        goalCounter.Init(partTimeSetting.TARGET);

        StartCue();
    }

    protected void InitTimer(float _timer)
    {
        timer = _timer;
        timerTxt.color = StaticParameter.DEFAULT_COLOR;
    }

    protected void SetTimer(float _time)
    {
        timer = _time;
        UpdateTimer();
    }

    protected void TimeDeplete()
    {
        // Uses unscaled delta time, so the countdown does not depend on Time.timeScale.
        timer -= Time.unscaledDeltaTime;
        UpdateTimer();
    }

    protected void TimePenalty()
    {
        // Update Timer
        timer -= 1.0f;
        timerTxt.color = StaticParameter.RED_TEXT_COLOR;

        // Color reset
        if (timer > 6f)
        {
            // The red colour is cleared after 0.2 s only when more than 6 s remain after the
            // penalty. For example, 8 s drops to 7 s and turns back to default, while 6.5 s drops
            // to 5.5 s and stays red.
            LeanTween.cancel(gameObject, false);
            LeanTween.value(0, 1, 0.2f).setOnComplete(() =>
            {
                timerTxt.color = StaticParameter.DEFAULT_COLOR;
            });
        }

        UpdateTimer();
    }

    private void UpdateTimer()
    {
        // Set color to red if lower than 5s
        if (timer < 5)
        {
            timerTxt.color = StaticParameter.RED_TEXT_COLOR;
        }

        // Clamp Min Timer
        if (timer <= 0)
        {
            // Clamping to zero and calling EndCue is how running out of time finishes the round.
            // EndCue moves the state out of MINI_GAME, so subclass Updates stop calling
            // TimeDeplete.
            timer = 0;
            EndCue();
        }

        // String Converter
        string t = FungsiJagat.FloatToTime(timer, "00.00");

        // Apply
        timerTxt.text = t;
    }

    private void StartCue()
    {
        // The objective background starts transparent and fades to 0.6 alpha over 0.2 s after a 1
        // s delay. The text then stays for 3 s before the panel hides and the ready-set-go sound
        // and animation start.
        partTimeState = PartTimeState.START;

        Color c = objectiveBG.color;
        c.a = 0;
        objectiveBG.color = c;

        objectiveTxt.gameObject.SetActive(false);
        objectiveContainer.SetActive(true);

        LeanTween.value(0, 0.6f, 0.2f).setDelay(1.0f).setOnUpdate((float _a) =>
        {
            c = objectiveBG.color;
            c.a = _a;
            objectiveBG.color = c;
        }).setOnComplete(() =>
        {
            objectiveTxt.gameObject.SetActive(true);
            LeanTween.value(0, 1, 3.0f).setOnComplete(Delegate);

            void Delegate()
            {
                objectiveContainer.SetActive(false);
                Chemist_SFX.PLAY_SFX_UI(readySetGoSFX);
                readyAnim.PlayStartingAtFrame(0, true, false, LoopType.repeat);
            }
        });
    }

    protected virtual void OnStartCueComplete(BaseAnimator _b)
    {
        // Input and the timer start only when the state flips to MINI_GAME after a further 0.2 s.
        miniGameContainer.SetActive(true);

        LeanTween.value(0, 1, 0.2f).setOnComplete(() =>
        {
            partTimeState = PartTimeState.MINI_GAME;
        });
    }

    private void EndCue()
    {
        // Win or loss is decided 2 s later by comparing the goal count with its target. The sound
        // follows 1.5 s after that decision and the score board 3 s after it.
        isActive = false;
        partTimeState = PartTimeState.END;

        LeanTween.value(0, 1, 2f).setOnComplete(() =>
        {
            GlobalEnum.TypeAnimation anim = GlobalEnum.TypeAnimation.Happy;
            AudioEnum.SFXID sfxID = successSFX;
            if (goalCounter.GetCurrent < goalCounter.GetTarget)
            {
                anim = GlobalEnum.TypeAnimation.Sad;
                sfxID = failSFX;
            }

            playerCharacter.characterAnimation.PlayAnimation(anim);
            playerCharacter.isSweating = false;

            LeanTween.value(0, 1, 1.5f).setOnComplete(() =>
            {
                Chemist_SFX.PLAY_SFX_UI(sfxID);
            });

            LeanTween.value(0, 1, 3f).setOnComplete(() =>
            {
                CallScoreBoard();
            });
        });
    }

    protected virtual void IncreaseScore()
    {
        goalCounter.Add(1);


        // Reaching the target ends the round at once, before the timer expires, and UpdateTimer
        // refreshes the shown time at that moment.
        if (goalCounter.isTargetReach)
        {
            EndCue();
            UpdateTimer();

            targetReachFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);
            Chemist_SFX.PLAY_SFX_UI(completeFX);
        }
    }

    private void CallScoreBoard()
    {
        partTimeState = PartTimeState.SCORE_BOARD;
        // Shows the count, target and reward; the subclass Update then waits in SCORE_BOARD for a
        // button.
        scoreBoard.Set(goalCounter.GetCurrent, goalCounter.GetTarget, partTimeSetting.REWARD);
        Chemist_SFX.PLAY_SFX_UI(rewardPopUpSFX);
    }

    protected virtual void SetScoreBoard()
    {

    }

    protected void RemoveScoreBoard()
    {
        // The NONE check makes repeated calls do nothing once the board has been dismissed,
        // including during the transition.
        if (partTimeState == PartTimeState.NONE) return;

        isActive = false;
        partTimeState = PartTimeState.NONE;
        scoreBoard.active = false;
        Chemist_SFX.PLAY_SFX_UI(rewardRemoveSFX);

        // ResumeGame runs from the screen transition rather than immediately.
        UIManager.TRANSITION.Call(ResumeGame, 0.2f, 0.2f, 1, true);

    }

    private void ResumeGame()
    {
        DeactivateCamera();
        isActive = false;
        partTimeState = PartTimeState.NONE;
        gameObject.SetActive(false);
        World.PAUSE = false;

        // The reward and the part-time count are given only on success, while the achievement
        // count rises for every finished round.
        if(goalCounter.GetCurrent >= goalCounter.GetTarget)
        {
            PlayerData.IncreasePartTimeCount(GetMiniGameID);
            PlayerData.AddGold(partTimeSetting.REWARD, true);
        }

        PlayerData.IncreasePartTimeCountAchievement(GetMiniGameID);

        if (OnPartTimeComplete != null)
        {
            // The sender is the event ID that the setting maps from the part-time count, which
            // already includes this round when it succeeded.
            OnPartTimeComplete.Invoke(partTimeSetting.GetEventID(PlayerData.GetPartTimeCount(GetMiniGameID)), EventArgs.Empty);
        }
    }

    protected void ActivateCamera()
    {
        miniGameVCam.gameObject.SetActive(true);
        miniGameUIVCam.gameObject.SetActive(true);

        // The follow target is set only once, the first time the cameras are enabled with a known
        // player.
        if(miniGameVCam.m_Follow == null && playerCharacter != null)
        {
            miniGameVCam.m_Follow = playerCharacter.transform;
            miniGameUIVCam.m_Follow = playerCharacter.transform;
        }
    }

    protected void DeactivateCamera()
    {
        miniGameVCam.gameObject.SetActive(false);
        miniGameUIVCam.gameObject.SetActive(false);
    }

    public MiniGameEnum.MiniGameID GetMiniGameID { get { return miniGameID; } }
}
