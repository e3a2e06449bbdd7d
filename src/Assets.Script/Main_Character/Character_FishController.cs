/*
 * Runs the fishing mini-game as a state machine driven by Update: START waits for a cast,
 * MOVE_BAIT lets the player reel the bait in, STRUGGLE fights a hooked fish, and FINISH has no
 * handler while coroutines lead back to START. FishingInteractable calls SetSpot to begin; a cast
 * runs the throw coroutine, StartStruggle hooks a fish, and the bait reaching the player ends the
 * round through WaitFinish as a catch or a miss. The flags isAction, isStartX, isDelay, isStruggle
 * and isFinish gate input between these coroutines. It also answers point-in-polygon queries
 * against the EdgeCollider2D areas in areaDict.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FishingController : MonoBehaviour, IControllable
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the last controller to wake is the one exposed.
    /// </summary>
    private static FishingController instance = null;
    public static FishingController Instance => instance;

    public AreaDict areaDict;
    /// <summary>
    /// Horizontal distance from the player inside which the bait counts as pulled in.
    /// </summary>
    private readonly float OFFSET_FISH_UP = 80f;
    /// <summary>
    /// Local x shift applied to the bait on a successful catch and undone before returning to
    /// START.
    /// </summary>
    private readonly float offsetBaitSuccess = 150f;

    [SerializeField] private FishingBait bait;
    /// <summary>
    /// Set only after the hook delay in WaitStartStruggle; WaitFinish uses it to tell a catch from
    /// a miss.
    /// </summary>
    [SerializeField] private Enemy catchFish;
    [SerializeField] private FishingLineBezier lineBezier;
    [SerializeField] private MiniGameEnum.FishingState state;
    [SerializeField] private MiniGameEnum.FishBehavior behaviour;
    [SerializeField] private MiniGameEnum.FishCombat combat;
    [SerializeField] private PowerBar powerBar;

    private FishingInteractable selectedInteractable;
    private FishingStatus status;
    private GotFishUI _gotFishUI;
    /// <summary>
    /// Set at the very start of a bite, before catchFish, and cleared by SetSpot and ResetFinish.
    /// </summary>
    private Enemy targetingFish = null;
    private FishDataSO selectedFishLevel = null;
    private FishingSpot currentSpot = null;

    // delays
    private bool isActive;
    /// <summary>
    /// True from a cast until BackToStart, a quit or a pass-out, blocking a second cast.
    /// </summary>
    private bool isAction;
    /// <summary>
    /// Keeps DoFinish to one call per round and freezes roll/release input once set.
    /// </summary>
    private bool isFinish;
    private bool isStruggle;
    /// <summary>
    /// True only while the throw runs, so the quit button is ignored mid-cast.
    /// </summary>
    private bool isStartX;
    /// <summary>
    /// Blocks casting for 0.1 s after SetSpot so the press that opened the spot does not also cast.
    /// </summary>
    private bool isDelay;

    /// <summary>
    /// Seconds the bait has stayed past currentSpot.limitLine during a struggle; reaching tLimitMax
    /// fails the round.
    /// </summary>
    private float tLimitCounter;
    [SerializeField] private float tLimitMax;

    // sfx
    [SerializeField] private AudioEnum.SFXID onBaitConnectSFX;
    [SerializeField] private AudioEnum.SFXID lineBreakSFX;

    #region Properties

    public bool IsStruggle => isStruggle;

    public FishingSpot CurrentSpot => currentSpot;

    #endregion

    public ControllerEnum.ControlType GetControllerType => ControllerEnum.ControlType.FISHING;

    public ControllerActions controller { get; set; }

    public FishingBait Bait => bait;

    public Enemy CatchFish => catchFish;

    public Enemy TargetingFish => targetingFish;

    public MiniGameEnum.FishingState STATE
    {
        get => this.state;
        set => this.state = value;
    }

    public MiniGameEnum.FishBehavior BEHAVIOR
    {
        get => this.behaviour;
        set => this.behaviour = value;
    }

    public MiniGameEnum.FishCombat COMBAT
    {
        get => this.combat;
        set => this.combat = value;
    }

    public FishDataSO SelectedFishLevel => this.selectedFishLevel;

    /// <summary>
    /// Added to the player position to place the bait once the throw animation reaches frame 4.
    /// </summary>
    public Vector3 offsetBaitFirst;

    public FishingInteractable SelectedInteractable
    {
        get => this.selectedInteractable;
        set => this.selectedInteractable = value;
    }

    public FishingLineBezier LineBezier => this.lineBezier;

    private void Awake()
    {
        // Registers with ControllerManager before exposing the instance; status is created here so
        // SetSpot can set its HP.
        InitController();

        this.bait.Init();
        instance = this;
        this.selectedFishLevel = null;

        this.status = new FishingStatus();
    }

    private void Start()
    {
        // Removed again in OnDestroy so the hourly event does not call into a destroyed
        // controller.
        TimeManager.OnHourElapsed += PassedOut;
        this._gotFishUI = UIManager.GOT_FISH_UI;        
    }

    private void OnDestroy()
    {
        TimeManager.OnHourElapsed -= PassedOut;
        instance = null;
    }

    #region Initialize

    public void DisableController()
    {
        this.isActive = false;
    }

    public void EnableController()
    {
        this.isActive = true;
    }

    public void InitController()
    {
        controller = ControllerManager.GET_CONTROLLER;
        ControllerManager.ASSIGN_CONTROLLER(this);
    }

    #endregion

    /// <summary>
    /// Resets to START, faces the player right and places the bait at the player; the coroutine
    /// clears isDelay shortly after.
    /// </summary>
    public void SetSpot(FishingSpot spot)
    {
        this.currentSpot = spot;
        this.isDelay = true;
        this.STATE = MiniGameEnum.FishingState.START;
        this.targetingFish = null;

        // set face direction

        PlayerCharacter.Instance.SetDirection(GlobalEnum.Direction.Right);
        PlayerCharacter.Instance.ExtraDirection = GlobalEnum.Direction.Right;
        powerBar.Show();
        this.lineBezier.Show();
        this.status.SetHP(spot.GetHP);
        this.bait.transform.position = PlayerCharacter.Instance.POSITION;
        this._gotFishUI.ShowButton("THROW");

        StartCoroutine(OnDelayToStartState());
    }

    /// <summary>
    /// Both this controller's own flag and the global control flag must be on for Update to run the
    /// state machine.
    /// </summary>
    public bool IsControllerActive => this.isActive && ControllerManager.CONTROL_ACTIVE;

    void Update()
    {
        if (!IsControllerActive) return;
        FishingAction();
    }

    #region actions

    private void FishingAction()
    {
        // FINISH has no case, so no input is read while the finish coroutines run.
        switch (this.STATE)
        {
            case MiniGameEnum.FishingState.START: DoStart(); break;
            case MiniGameEnum.FishingState.MOVE_BAIT: DoMoveBait(); break;
            case MiniGameEnum.FishingState.STRUGGLE: DoStruggle(); break;
        }
    }

    private IEnumerator OnDelayToStartState()
    {
        // delay start
        yield return new WaitForSeconds(0.1f);
        isDelay = false;
    }

    private void DoStart()
    {
        if (this.controller.CONFIRM_BUTTON.WasPressed || Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (!isDelay) // for stage where you just catch fish
            {
                // A cast is already running, so repeated presses are ignored.
                if (isAction) return;
                isStartX = true;
                this.isAction = true;
                this.isFinish = false;
                this._gotFishUI.HideButton();
                this.powerBar.Trigger(); // stop moving

                this.currentSpot.ResetPathToDefault();
                // The path is reset and then recomputed from the power value the bar stopped on.
                this.currentSpot.UpdatePath(this.powerBar.POWER, 3);

                status.ResetHP();

                StartCoroutine(AnimationStartRoutine());
            }
        }
        // Quitting is allowed in START except during the throw, which isStartX covers.
        if (controller.BULAT.WasPressed && !isStartX)
        {
            QuitFishing();
        }
    }

    /// <summary>
    /// Throws the bait: waits for frame 4 of the throw clip, places the bait at the rod offset,
    /// tweens it to pathCurvePos over TimeThrow, then after a further 1 s enters MOVE_BAIT and
    /// allows quitting again.
    /// </summary>
    private IEnumerator AnimationStartRoutine()
    {
        this.lineBezier.Reset();

        PlayerCharacter.Instance.PlayActionClip(
            GlobalEnum.TypeAnimation.FishThrow,
            GlobalEnum.Direction.Right
            );

        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(
            AudioEnum.SFXID.SFX_Character_MC_Fishing_Cast,
            PlayerCharacter.Instance.gameObject
            );

        // wait 
        while (PlayerCharacter.Instance.characterAnimation.CurrentFrame < 4) yield return null;
        bait.transform.position = PlayerCharacter.Instance.POSITION + offsetBaitFirst;

        // move
        LeanTween.move(this.bait.gameObject, this.currentSpot.pathCurvePos, this.currentSpot.TimeThrow);
        this.bait.Show(true);
        this.lineBezier.ShowLineRenderer(true);

        // Waits as long as the tween, so the ripple spawns where the bait landed.
        yield return new WaitForSeconds(this.currentSpot.TimeThrow);

        // spawn bubble effect
        BattleController.Instance.particlePoolingController.SpawnParticle(
            GlobalEnum.ParticleID.particle_water_RippleBaitThrow,
            this.bait.transform.position
            );

        // play animation
        PlayerCharacter.Instance.PlayActionClip(
            GlobalEnum.TypeAnimation.FishIdle,
            GlobalEnum.Direction.Right
            );

        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(
            AudioEnum.SFXID.SFX_Object_Water_SplashHeavy,
            PlayerCharacter.Instance.gameObject
            );

        this.VibrationStart();

        yield return new WaitForSeconds(1f);

        this.STATE = MiniGameEnum.FishingState.MOVE_BAIT;
        isStartX = false;

        _gotFishUI.ShowButton("ROLL");

        AchievementManager.CheckAchievement(
            AchievementEnum.ACHIEVEMENT_GROUP.FISHING,
            1);
    }

    /// <summary>
    /// State becomes START and isAction is cleared, but QuitFishing then disables this controller
    /// and returns control to the game, so the player must interact again to fish.
    /// </summary>
    public void BackToStart()
    {
        PlayerCharacter.Instance.characterAnimation.ReturnToIdle(GlobalEnum.Direction.Right);
        this.STATE = MiniGameEnum.FishingState.START;
        this.isAction = false;
        this.QuitFishing();
    }

    private void DoMoveBait()
    {
        // Reeling stops as soon as a bite begins, because WaitStartStruggle sets isStruggle before
        // the state becomes STRUGGLE.
        if (!this.isStruggle)
        {
            bait.MOVEUPDATE(this.controller);
            this.CheckNearPlayer();
        }
    }

    #endregion

    #region Target Fish

    public void StartStruggle(Enemy _enemy, FishDataSO _fishLevelSO)
    {
        StartCoroutine(WaitStartStruggle(_enemy, _fishLevelSO));
    }

    /// <summary>
    /// Marks the fish and isStruggle at once, hooks it after 1.5 s (catchFish, fish level, bait
    /// parented to the fish), then after another 0.1 s enters STRUGGLE with the limit timer cleared
    /// and the spot's level collider off.
    /// </summary>
    private IEnumerator WaitStartStruggle(Enemy _enemy, FishDataSO _fishLevelSO)
    {
        this.targetingFish = _enemy;
        this.isStruggle = true;

        Chemist_SFX.STOP_SFX_SAVED(AudioEnum.SFXID.SFX_Character_MC_Fishing_Reel,
            PlayerCharacter.Instance.gameObject);

        // highlight aggro
        BattleController.Instance.emoticonPoolingController.Spawn(
            GlobalEnum.EmoticonIDEnum.EXCLAMATIONMARK,
            _enemy.enemyAnimation.transform,
            _enemy.HeadOffset + new Vector3(0, 0, -0.1f));

        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(
                AudioEnum.SFXID.SFX_Object_Water_SplashLight,
            PlayerCharacter.Instance.gameObject);

        yield return new WaitForSeconds(1.5f);
        GameCamera.Instance.ShakeCamera(0.2f, 5);

        this.catchFish = _enemy;
        this.SetFishLevel(_fishLevelSO); // bait level
        // spawn bubble effect
        BattleController.Instance.particlePoolingController.SpawnParticle(
            GlobalEnum.ParticleID.particle_water_RippleStruggle,
            this.catchFish.POSITION,
            new Vector3(5, 7)
            );

        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(
            AudioEnum.SFXID.SFX_Object_Water_SplashHeavy,
            PlayerCharacter.Instance.gameObject
            );

        Chemist_SFX.PLAY_SFX_UI(this.onBaitConnectSFX);

        // The bait now moves with the fish, so DoStruggle's limit and proximity checks follow the
        // fish's position.
        this.bait.transform.SetParent(_enemy.transform);

        this.VibrationStruggle();


        yield return new WaitForSeconds(0.1f);

        this.STATE = MiniGameEnum.FishingState.STRUGGLE;
        this.tLimitCounter = 0;
        this.currentSpot.colliderLevel.SetActive(false);

        _gotFishUI.ShowButton("PULL");
    }

    private void SetFishLevel(FishDataSO fls) => this.selectedFishLevel = fls;

    /// <summary>
    /// Each frame it runs the line-limit timer, then roll/release input, then the HP change, and
    /// finally the proximity check that can end the round.
    /// </summary>
    private void DoStruggle()
    {
        // With tLimitMax = 2, the bait must stay past limitLine for about 2 s of frames to fail;
        // coming back inside resets the counter to 0.
        if (this.bait.transform.position.x > this.currentSpot.limitLine)
        {
            if (this.tLimitCounter >= this.tLimitMax)
            {
                this.currentSpot.ActiveLimitExclamationMark = false;
                Failed();
            }
            else
            {
                this.tLimitCounter += Time.deltaTime;
                this.currentSpot.ActiveLimitExclamationMark = true;
            }
        }
        else
        {
            this.tLimitCounter = 0;
            this.currentSpot.ActiveLimitExclamationMark = false;
        }

        // Holding confirm or the left mouse sets ROLL and starts the looped reel sound once;
        // letting go sets RELEASE and stops it. Both are ignored once isFinish is set.
        if (this.controller.CONFIRM_BUTTON.IsPressed || Input.GetKey(KeyCode.Mouse0))
        {
            if (!isFinish)
            {
                if (this.COMBAT != MiniGameEnum.FishCombat.ROLL)
                {
                    this.COMBAT = MiniGameEnum.FishCombat.ROLL;

                    Chemist_SFX.PLAY_SFX_SAVED(
                        AudioEnum.SFXID.SFX_Character_MC_Fishing_Reel,
                        PlayerCharacter.Instance.gameObject);
                }
            }
        }
        else if (this.COMBAT != MiniGameEnum.FishCombat.RELEASE && !isFinish)
        {
            this.COMBAT = MiniGameEnum.FishCombat.RELEASE;

            Chemist_SFX.STOP_SFX_SAVED(
                AudioEnum.SFXID.SFX_Character_MC_Fishing_Reel,
                PlayerCharacter.Instance.gameObject);

            if (this.BEHAVIOR == MiniGameEnum.FishBehavior.COUNTER)
                this.VibrationStruggle();
        }

        // HP drops only while rolling against a COUNTER behaviour; every other combination
        // regenerates it.
        if (this.COMBAT == MiniGameEnum.FishCombat.ROLL && this.BEHAVIOR == MiniGameEnum.FishBehavior.COUNTER)
            this.status.ReduceHp(this.currentSpot.hpReduceMultiplier);
        else
            this.status.RegenHp(this.currentSpot.hpRegenMultiplier);

        this.CheckNearPlayer();
    }

    /// <summary>
    /// Shared by MOVE_BAIT and STRUGGLE: with the player at x 100, a bait at x 170 is below 180 and
    /// finishes the round once, while a bait at x 200 keeps the status active.
    /// </summary>
    private void CheckNearPlayer()
    {
        if (this.bait.gameObject.transform.position.x <
            (PlayerCharacter.Instance.POSITION.x + this.OFFSET_FISH_UP)
            && !isFinish)
        {
            isFinish = true;
            this.status.SetActivate = false;
            DoFinish();
        }
        else
        {
            this.status.SetActivate = true;
        }
    }

    private void DoFinish()
    {
        StartCoroutine(WaitFinish());
    }

    /// <summary>
    /// With a hooked fish it plays the pull and waits 0.6 s before SuccessCatch; without one it
    /// goes straight to FailedCatch. Either way the level collider returns and isStruggle is
    /// cleared.
    /// </summary>
    private IEnumerator WaitFinish()
    {
        Chemist_SFX.STOP_SFX_SAVED(
            AudioEnum.SFXID.SFX_Character_MC_Fishing_Reel,
            PlayerCharacter.Instance.gameObject);

        if (this.catchFish != null)
        {
            PlayerCharacter.Instance.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.FishStruggle);

            Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(
                AudioEnum.SFXID.SFX_Character_MC_Fishing_Pull,
                PlayerCharacter.Instance.gameObject);

            yield return new WaitForSeconds(0.6f); // wait to struggle
        }

        if (this.catchFish != null) SuccessCatch();
        else FailedCatch();

        this.currentSpot.colliderLevel.SetActive(true);
        this.isStruggle = false;
    }

    [ContextMenu("back start")]
    private IEnumerator DelayBackStart()
    {
        yield return new WaitForSeconds(2f);
        this.BackToStart();
    }

    /// <summary>
    /// Consumes one bait, shifts the bait, respawns and releases the fish, then shows the reward
    /// built from the stored fish level.
    /// </summary>
    private void SuccessCatch()
    {
        this.ResetFinish();

        this.STATE = MiniGameEnum.FishingState.FINISH;
        PlayerData.RemoveItem(currentSpot.ReqBait.GetItemID, 1);

        // change anim
        PlayerCharacter.Instance.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Happy);

        // spawn bubble effect
        BattleController.Instance.particlePoolingController.SpawnParticle(
           GlobalEnum.ParticleID.particle_water_RippleStruggle,
           this.catchFish.POSITION,
           new Vector3(5, 7)
           );
          
        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(
            AudioEnum.SFXID.SFX_Object_Water_SplashHeavy,
            PlayerCharacter.Instance.gameObject);

        this.bait.transform.localPosition += new Vector3(-this.offsetBaitSuccess, 0, 0);

        this.VibrationCatch();

        _gotFishUI.ShowButton("BACKUI");

        catchFish.Respawn();
        catchFish = null;

        // call ui
        FishCaught fishCaught = selectedFishLevel.fishType == FishDataSO.FishFindType.NORMAL ? selectedFishLevel.GetFish() : (selectedFishLevel as FishDataSO_Chest).GetFish();
        _gotFishUI.Call(fishCaught);
        // Closing the reward UI starts the return to START after the exp emote.
        _gotFishUI.OnRemove = ReturnToFishing;
    }

    private void ReturnToFishing(object s, EventArgs e)
    {
        StartCoroutine(DelayWaitToFishingAfterSuccessCatch());
    }

    private IEnumerator DelayWaitToFishingAfterSuccessCatch()
    {
        // Undoes the shift applied in SuccessCatch.
        this.bait.transform.localPosition += new Vector3(this.offsetBaitSuccess, 0, 0);

        yield return null;

        // spawn emo
        var id = FishingManager.GetFishingRodLevel();
        var exp = FishingManager.GetFishExp(id);
        var expTarget = FishingManager.GetFishExpTargetDict(id);
        GlobalEnum.EmoticonIDEnum idEmo = GlobalEnum.EmoticonIDEnum.FISH_EXP_1;
        // With expTarget 100: exp 60 gives FISH_EXP_2, exp 100 or more gives FISH_EXP_3, and exp
        // 50 or less stays FISH_EXP_1, since 50 is not above half.
        if (exp > expTarget / 2 && exp < expTarget)
        {
            // exp > 50% และ < 100%
            idEmo = GlobalEnum.EmoticonIDEnum.FISH_EXP_2;
        }
        else if (exp >= expTarget)
        {
            // exp = 100%
            idEmo = GlobalEnum.EmoticonIDEnum.FISH_EXP_3;
        }
        BattleController.Instance.emoticonPoolingController.Spawn(
            idEmo,
            PlayerCharacter.Instance.transform,
            new Vector2(5, 95)
            );

        yield return new WaitForSeconds(1.3f);

        BackToStart();

    }

    /// <summary>
    /// A line break costs one bait; the plain miss from WaitFinish calls FailedCatch directly and
    /// costs none.
    /// </summary>
    public void Failed()
    {
        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Character_MC_Fishing_Fail, PlayerCharacter.Instance.gameObject);
        Chemist_SFX.PLAY_SFX_UI(this.lineBreakSFX);

        PlayerData.RemoveItem(currentSpot.ReqBait.GetItemID, 1);

        FailedCatch();
    }

    private void FailedCatch()
    {
        this.ResetFinish();

        this.STATE = MiniGameEnum.FishingState.FINISH;

        // display gui
        PlayerCharacter.Instance.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Sad);

        if (catchFish != null)
        {
            catchFish.Respawn();
            catchFish = null;
        }
        // Returns through BackToStart after 2 s.
        StartCoroutine(DelayBackStart());
    }

    /// <summary>
    /// The bait is reparented to this controller before it is moved to the player, undoing the fish
    /// parenting from the bite.
    /// </summary>
    private void ResetFinish()
    {
        this.targetingFish = null;
        _gotFishUI.HideButton();
        this.lineBezier.Hide();
        this.bait.Show(false);
        this.bait.transform.SetParent(this.transform);
        this.bait.transform.position = PlayerCharacter.Instance.POSITION;
        this.currentSpot.ActiveLimitExclamationMark = false;
        this.powerBar.Reset();
    }

    /// <summary>
    /// Runs on every elapsed hour but acts only when the player passed out while fishing. It drops
    /// the fish, forces FINISH, releases the spot interaction and control, and clears the action
    /// flags before ResetFinish.
    /// </summary>
    private void PassedOut(object sender, EventArgs e)
    {
        if (!TimeManager.PASSED_OUT) return;
        if (ControllerManager.CURRENT_ACTIVE_CONTROL != ControllerEnum.ControlType.FISHING) return;

        this.catchFish = null;
        this.STATE = MiniGameEnum.FishingState.FINISH;

        PlayerCharacter.Instance.characterInteractible.OnTriggerExit2D(this.currentSpot.GetInteractCollider);
        Chemist_SFX.STOP_SFX_SAVED(
            AudioEnum.SFXID.SFX_Character_MC_Fishing_Reel,
            PlayerCharacter.Instance.gameObject);

        if (this.currentSpot != null) this.currentSpot.colliderLevel.SetActive(true);

        DisableController();
        if (this.currentSpot != null) this.currentSpot.DisableSpot(true);

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);

        this.isAction = false;
        this.isStruggle = false;

        if (this.powerBar != null) this.powerBar.Hide();
        if (this.selectedInteractable != null) this.selectedInteractable.SelectInteractible(false);

        ResetFinish();
    }

    /// <summary>
    /// Leaves state untouched; SetSpot puts it back to START on the next entry.
    /// </summary>
    private void QuitFishing()
    {
        _gotFishUI.HideButton();
        this.DisableController();
        if (this.currentSpot != null) this.currentSpot.DisableSpot(false);


        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
        PlayerCharacter.Instance.characterAnimation.ReturnToIdle(GlobalEnum.Direction.Bottom);

        this.isAction = false;
        this.powerBar.Hide();
    }

    #endregion

    #region Vibration

    private void VibrationStart()
    {
        VibrationManager.Instance.PlayVibration(0.3f, 0.3f, 0.3f);
    }

    private void VibrationStruggle()
    {
        VibrationManager.Instance.PlayVibration(0.3f, 0.3f, 0.3f);
    }

    private void VibrationCatch()
    {
        VibrationManager.Instance.PlayVibration(0.3f, 0.3f, 0.3f);
    }

    #endregion

    #region detect

    public float testMin;

    /// <summary>
    /// Linear scan by key; returns null when the index is absent.
    /// </summary>
    public EdgeCollider2D GET_AREA_BY_INDEX(int index)
    {
        foreach (KeyValuePair<int, EdgeCollider2D> i in this.areaDict)
            if (index == i.Key) return i.Value;

        return null;
    }

    /// <summary>
    /// detect point in area
    /// </summary>
    /// <returns>0 = none area</returns>
    public int GET_INDEX_IN_AREA(Vector2 point)
    {
        // Returns the first containing area in dictionary enumeration order, so overlapping areas
        // resolve to whichever is met first.
        foreach (KeyValuePair<int, EdgeCollider2D> i in this.areaDict)
            if (IS_POSITION_IN_AREA(point, i.Value)) return i.Key;

        return 0;
    }

    /// <summary>
    /// Even-odd ray-casting test treating the collider's points as a closed polygon, starting with
    /// the edge from the last point to the first; the points are in the collider's local space and
    /// the query point is not transformed.
    /// </summary>
    public bool IS_POSITION_IN_AREA(Vector2 point, EdgeCollider2D area)
    {
        if (area == null) return false;

        Vector2[] poly = area.points;

        int polyCorners = poly.Length;
        int i = 0;
        bool inside = false;

        float x = point.x;
        float y = point.y;

        Vector2 s = poly[polyCorners - 1];
        float xi, yi, xj = s.x, yj = s.y;

        while (i < polyCorners)
        {
            xi = xj;
            yi = yj;
            Vector2 t = poly[i++];
            xj = t.x;
            yj = t.y;
            // Toggles when the edge straddles y and its crossing lies right of x; in the square
            // (0,0),(2,0),(2,2),(0,2) the point (1,1) is crossed only by the x = 2 edge, so inside
            // ends true.
            inside ^= ((yj > y) ^ (yi > y)) && (x - xj < (y - yj) * (xi - xj) / (yi - yj));
        }

        return inside;
    }

    #endregion

}
