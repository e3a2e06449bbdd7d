/*
 * Runs the player-controlled character each frame: reads the controller, turns input into movement
 * and action requests, hands them to the animation player and then moves the body with
 * raycast-based wall sliding. A private state (in-game, event, sitting) picks which branch runs:
 * free control, scripted movement along event waypoints, or waiting for a button press to stand up
 * from a chair. CharacterUpdate runs event logic, then control, then animation and movement, so
 * the pushedAction string written by control is read and reset by the animation step in the same
 * frame. In Start it subscribes to TimeManager day events, which respawn the player at the bed,
 * make it pass out when the day ends and switch a personal light on at night. It also keeps a
 * growing pool of wood/stone notifications and forwards interaction-pool changes to the
 * interaction UI.
 */
using InControl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Inherits movement, direction, knockback and status handling from MainCharacter; implements
/// IControllable so that InitController can register it with ControllerManager, which reads its
/// control type as GAME.
/// </summary>
public class PlayerCharacter : MainCharacter, IControllable
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the most recently awakened player;
    /// SetSelectedTools reaches the animation player through it.
    /// </summary>
    private static PlayerCharacter instance;

    /// <summary>
    /// Filled from ControllerManager.GET_CONTROLLER in InitController and polled every frame by
    /// UPDATE_ANIMATION, UPDATE_CONTROL and pressAnyButton, so InitController must run before the
    /// first update.
    /// </summary>
    [HideInInspector] public ControllerActions controller { get; set; }

    //Extra parameter
    private enum PlayerState { INGAME, EVENT, SIT }
    /// <summary>
    /// INGAME is set in Awake, OnDayStart, StandUpFromChair and SetCharacterOnGame; EVENT only by
    /// SetCharacterOnEvent; SIT only by a successful Sit. UPDATE_CONTROL and UPDATE_EVENT both
    /// branch on it.
    /// </summary>
    private PlayerState playerState;
    /// <summary>
    /// CheckInteractiveObject clears this before adding its new cast target, and removes the target
    /// when the cast hits nothing, so through that method it holds at most the current target.
    /// </summary>
    public List<IInteractiveObject> listInteract = new List<IInteractiveObject>();
    /// <summary>
    /// Passed to the animation player every frame; EventInteract declares a local with the same
    /// name, so that method leaves this field untouched.
    /// </summary>
    private List<IInteractiveObject> interactObjectList = new List<IInteractiveObject>();
    /// <summary>
    /// The object currently found by the circle cast in CheckInteractiveObject; passed to the
    /// animation player and used by InteractWithObject, which returns false while it is null.
    /// </summary>
    private IInteractiveObject interactiveObject = null;
    private bool isNextMove;
    private Vector3 newAreaSpawnPoint;
    /// <summary>
    /// Set by Sit only when the chair is empty and cleared by ResetChair; StandUpFromChair reads
    /// its stand position, so it must be non-null whenever the state is SIT.
    /// </summary>
    private ChairObject chairObject = null;
    /// <summary>
    /// Starts as the setting's default wake-up position in Awake; BedPosition teleports the player
    /// here at the start of each day.
    /// </summary>
    public Vector3 spawnPos;

    [SerializeField] private GameObject personalLight;
    [SerializeField] private SpriteRenderer torsoSprite, hairSprite;
    /// <summary>
    /// Taken from the renderers' material property, which in Unity returns a per-renderer instance,
    /// so InitCreationMC can recolour torso and hair through ref without touching the shared
    /// assets.
    /// </summary>
    private Material torsoMaterial, hairMaterial;

    /// <summary>
    /// Event timer: zeroed by SetEventWaypoint and the fade methods, then accumulated with
    /// Time.deltaTime after a waypoint is reached until it passes idleDelay (or 0.5 seconds for
    /// fades).
    /// </summary>
    private float timeElapsed;
    private float stateLength;
    /// <summary>
    /// Copied from the waypoint's wait time in SetEventWaypoint; how long the player idles, bathes
    /// or interacts at a waypoint before OnWaypointReach fires.
    /// </summary>
    private float idleDelay;
    /// <summary>
    /// Set by Sit, SitEvent and the EventSit fallback, cleared by ResetChair and ResetSitEvent;
    /// while true the whistle button is ignored and EventSit does nothing.
    /// </summary>
    public bool onSeat = false;
    public float holdAction;

    [Header("Delay")]
    public float delayWaitSfxHorn = 1f;
    public float delayStopSfxHorn = 3f;
    /// <summary>
    /// Seconds the SFX_FAINTED coroutine waits before the fainted sound in PassedOut.
    /// </summary>
    public float delaySfxPassedout = 1f;
    /// <summary>
    /// Seconds the SFX_FAINTED coroutine waits before the fainted sound in Fainted.
    /// </summary>
    public float delaySfxFainted = 0.3f;

    #region Global Component
    [SerializeField] private CharacterChemist.Animation.CharacterAnimationPlayer _characterAnimation;
    [SerializeField] private RaycastCharacterCircle raycastCharacterCircle;
    [SerializeField] private CharacterChemist.CharacterCollider _characterCollider;
    [SerializeField] private CharacterFootStep _characterFootStep;
    [SerializeField] private CharacterOverlay _characterOverlay;
    [SerializeField] private CharacterRolling _characterRolling;
    [SerializeField] private CharacterChemist.Animation.CharacterWeapon _characterWeapon;
    [SerializeField] private CharacterChemist.CharacterDust _characterDust;
    [SerializeField] private CharacterCreationGenderAndHair _characterCreationGenderAndHair;
    [SerializeField] private GameObject _characterShadow;

    #region Component

    private CircleCollider2D circleCollider;
    private PlayerCharacterSetting setting;

    public CharacterChemist.Animation.CharacterAnimationPlayer characterAnimation { get { return _characterAnimation; } }
    public CharacterOverlay characterOverlay { get { return _characterOverlay; } }
    public CharacterChemist.CharacterCollider characterCollider { get { return _characterCollider; } set { _characterCollider = value; } }
    public CharacterFootStep characterFootStep { get { return _characterFootStep; } }
    public CharacterChemist.CharacterDust characterDust { get { return _characterDust; } }
    public CharacterRolling characterRolling { get { return _characterRolling; } }
    public CharacterCreationGenderAndHair characterCreationGenderAndHair { get { return _characterCreationGenderAndHair; } }
    /// <summary>
    /// Exposes the interactible pool field declared further down under the Interactible Pool
    /// region.
    /// </summary>
    public CharacterInteractiblePool characterInteractible { get { return _characterInteract; } }
    #endregion

    #endregion

    #region Property

    /// <summary>
    /// Overwritten from the setting in Awake; PlayEmoticonClip adds its offset to this to place
    /// emoticons above the character.
    /// </summary>
    [SerializeField] private Vector3 headPosition;
    private Vector2 targetVelocity = new Vector2();
    private Vector2 velocityTop = new Vector2(0, 1);
    private Vector2 velocityRight = new Vector2(1, 0);
    private Vector2 velocityDown = new Vector2(0, -1);
    private Vector2 velocityLeft = new Vector2(-1, 0);
    [SerializeField] bool controlActive;
    /// <summary>
    /// isAttacking is raised by a PETAK press and cleared on release; isHoldButton, isRelease and
    /// isUseSkill go to the animation player each frame and are cleared together by Reset.
    /// </summary>
    [SerializeField] private bool isAttacking, isMove, isHoldButton, isUseSkill, isRelease;
    /// <summary>
    /// Built in Awake from the NPC, InteractiveObject and Door layers; only CheckInteractiveObject
    /// casts against it.
    /// </summary>
    private int rayLayerTest;
    /// <summary>
    /// Latches after one attack nudge so the forward step is applied once per attack animation, not
    /// on every frame the condition holds.
    /// </summary>
    bool isAttMove = false;
    /// <summary>
    /// Per-frame action token: UPDATE_CONTROL empties it, CharacterIngameControl may write "PETAK",
    /// "SILANG" or "NONE", and UPDATE_ANIMATION passes it on and then forces it to "NONE". The
    /// empty string means no button has claimed the frame yet.
    /// </summary>
    string pushedAction;
    #endregion

    #region variable
    private GlobalEnum.WeaponTypeEnum selectedWeaponType;
    private GlobalEnum.TypeAnimation selectedAtk;
    private GlobalEnum.TypeAnimation selectedSkill;
    /// <summary>
    /// Remembers which attack or skill animation triggered the nudge, so a combo switching to a
    /// different animation can clear isAttMove and allow a new nudge.
    /// </summary>
    private GlobalEnum.TypeAnimation tempTypeAnimation;
    [SerializeField] private ToolsData selectedTools;
    #endregion

    #region Event
    public GameObject GetShadow { get { return _characterShadow; } }
    public PlayerEvent playerEvent;
    GlobalEnum.Direction eventDir;
    ChemistEventEnum.EventStateAct eventStateAct;
    EventTriggerPlayer playerTriggerEvent;
    #endregion

    #region Interactible Pool
    [SerializeField] private CharacterInteractiblePool _characterInteract;
    [SerializeField] private PlayerInteractionUI playerInteractionUI;
    #endregion

    #region
    [SerializeField] public bool onInteract;
    #endregion

    #region Stamina Reminder
    public StaminaEmptyReminder StaminaReminder { get { return staminaReminder; } }
    [SerializeField] private StaminaEmptyReminder staminaReminder;
    #endregion

    #region Sweating
    [SerializeField] private Cynobex.SpritedowAnimator.SpriteAnimator sweatAnim;
    /// <summary>
    /// Write-only switch: true shows the sweat object and starts it if idle; false stops a running
    /// animation at frame 5 and then hides the object.
    /// </summary>
    public bool isSweating
    {
        set
        {
            if (value)
            {
                sweatAnim.gameObject.SetActive(true);

                if (!sweatAnim.IsPlaying)
                {
                    sweatAnim.Play();
                }
            }
            else
            {
                if (sweatAnim.IsPlaying)
                {
                    sweatAnim.StopAtFrame(5);
                }

                sweatAnim.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region get set variable
    public PlayerCharacter GetPlayer { get { return this; } }

    public static PlayerCharacter Instance { get { return instance; } }

    public GlobalEnum.TypeAnimation SelectedAtk { get { return selectedAtk; } }
    public GlobalEnum.TypeAnimation SelectedSkill { get { return selectedSkill; } }
    public GlobalEnum.WeaponTypeEnum WeaponType { get { return selectedWeaponType; } }
    public ToolsData SelectedTools { get { return selectedTools; } }
    public bool IsAttacking { get { return isAttacking; } }
    /// <summary>
    /// Derived from the animation that is currently playing, not from the isUseSkill field, so it
    /// reads true for exactly the three skill animations.
    /// </summary>
    public bool IsUseSkill { get { return characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Skill1 || characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Skill2 || characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Skill3; } }
    public RaycastCharacterCircle RaycastCharacter { get { return raycastCharacterCircle; } }
    #endregion

    #region Init
    /// <summary>
    /// Order matters here: the setting asset is loaded first because spawn position, raycast
    /// distance, knockback duration and head position all come from it, and the controller is bound
    /// before the component INIT calls that may read it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Resources.Load returns null when no asset exists at this path, and the next line would
        // then throw, so the asset must exist under a Resources folder.
        setting = Resources.Load<PlayerCharacterSetting>("Settings/PLAYER_CHARACTER_SETTING");
        spawnPos = setting.DEFAULT_WAKE_UP_POSITION;

        playerEvent = new PlayerEvent();
        playerEvent.INIT(this);

        instance = this;
        // Adds the event-trigger component at runtime and caches it for AddEvent and RemoveEvent.
        gameObject.AddComponent<EventTriggerPlayer>();
        playerTriggerEvent = gameObject.GetComponent<EventTriggerPlayer>();
        this.circleCollider = gameObject.GetComponent<CircleCollider2D>();
        // LayerMask.NameToLayer gives each named layer's index, which the masks below turn into
        // bits with 1 << index.
        int characterLayerMask = LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER);
        int heightModiferLayerMask = LayerMask.NameToLayer(StaticText.LAYER_HEIGHT_MODIFIER);
        int layerHelper = LayerMask.NameToLayer(StaticText.LAYER_HELPER);
        int layerHelperTarget = LayerMask.NameToLayer(StaticText.LAYER_HELPER_TARGET);
        int layerEnemyAttack = LayerMask.NameToLayer(StaticText.LAYER_ENEMY_ATTACK);
        int layerProjectile = LayerMask.NameToLayer(StaticText.LAYER_PROJECTILE);
        int layerExplosion = LayerMask.NameToLayer(StaticText.LAYER_EXPLOSION);
        int layerArea = LayerMask.NameToLayer(StaticText.LAYER_AREA);
        int layerEnemy = LayerMask.NameToLayer(StaticText.LAYER_ENEMY);
        int layerPortal = LayerMask.NameToLayer(StaticText.LAYER_PORTAL);
        int layerDoor = LayerMask.NameToLayer(StaticText.LAYER_DOOR);
        int layerNPC = LayerMask.NameToLayer(StaticText.LAYER_NPC);
        int layerPet = LayerMask.NameToLayer(StaticText.LAYER_PET);
        int layerPetTracker = LayerMask.NameToLayer(StaticText.LAYER_PET_TRACKER);
        int layerCharacterInteractable = LayerMask.NameToLayer(StaticText.LAYER_CHARACTER_INTERACTABLE);
        int layerResources = LayerMask.NameToLayer(StaticText.LAYER_RESOURCES);

        // One bit per layer; for example layers 8 and 9 give 256 | 512 = 768.
        objectLayerMask = (1 << LayerMask.NameToLayer(StaticText.LAYER_INTERACTIVE_OBJ)) | (1 << LayerMask.NameToLayer(StaticText.LAYER_DOOR));
        // The complement keeps every layer except those listed, so the movement raycasts ignore
        // the player, enemies, projectiles, NPCs, pets, doors, portals and similar layers and hit
        // only the remaining level geometry.
        rayLayerMask = ~((1 << characterLayerMask) | (1 << heightModiferLayerMask) | (1 << layerHelper) | (1 << layerHelperTarget) | (1 << layerEnemyAttack) | (1 << layerProjectile) | (1 << layerExplosion) | (1 << layerArea) | (1 << layerEnemy) | (1 << layerPortal) | (1 << layerDoor) | (1 << layerNPC) | (1 << layerPet) | (1 << layerPetTracker) | (1 << layerCharacterInteractable) | (1 << layerResources));
        // Unlike the masks above, this one uses literal layer names for the interactive-object and
        // door layers.
        rayLayerTest = (1 << layerNPC) | (1 << LayerMask.NameToLayer("InteractiveObject")) | (1 << LayerMask.NameToLayer("Door"));


        InitController();

        cType = CharacterIDEnum.CharacterType.PLAYER;
        // The player starts facing Bottom, with the extra direction kept in step.
        SetDirection(GlobalEnum.Direction.Bottom);
        extraDirection = GlobalEnum.Direction.Bottom;
        pushedAction = string.Empty;

        // Each component receives this character; the status component is initialised here, but
        // its values are only filled in Start.
        characterAnimation.INIT(this);
        characterDust.INIT(this);
        characterFootStep.INIT(this);
        characterRolling.INIT(this);
        characterStatus.INIT(this);

        rayDistance = setting.RAYCAST_DISTANCE;
        // The circle raycaster gets the exclusion mask and distance built above; Move and
        // SmoothMovement later query it.
        raycastCharacterCircle.Init(rayLayerMask, rayDistance, this, 1);

        durationKnockback = setting.DURATION_KNOCK_BACK;
        headPosition = setting.HEAD_POSITION;
        playerState = PlayerState.INGAME;

        torsoMaterial = torsoSprite.material;
        hairMaterial = hairSprite.material;

        woodStoneNotifiationList = new List<WoodStoneNotificationUI>();

        // Pre-creates ten hidden notifications; GetInactiveWoodStoneNotificationUI reuses these
        // and only instantiates more once all are active.
        for (int i = 0; i < 10; i++)
        {
            WoodStoneNotificationUI newNotification = Instantiate(woodStoneNotificationPrefab, woodStoneNotificationContainer);
            newNotification.Hide();
            woodStoneNotifiationList.Add(newNotification);
        }

        // The pool calls back whenever its list of interactibles changes, which refreshes the
        // interaction UI and its highlighted index.
        _characterInteract.OnInteractibleChange = ShowInteractiveList;
        _characterInteract.OnInteractSelected = InteractTest;
    }

    /// <summary>
    /// Returns at once when no weapon component is assigned, which also skips the tool HUD setup,
    /// the status setup and the TimeManager subscriptions below.
    /// </summary>
    private void Start()
    {
        if (_characterWeapon == null)
            return;
        {
            if (UIManager.GAME_HUD != null)
                UIManager.GAME_HUD.GetToolsHUD.Init();
        }
        {
            if (UIManager.GAME_HUD != null)
                UIManager.GAME_HUD.GetToolsHUD.ChangeTools(1, false);
        }
        {
            // Base status is applied as both the maximum and the current value, and the move speed
            // is then read back from the applied status.
            BaseStatus baseStatus = setting.BASE_STATUS;
            characterStatus.SetStatus(baseStatus, baseStatus, CharacterIDEnum.CharacterType.PLAYER);
            moveSpeed = _characterStatus.GetStatus.Speed;
        }

        // Subscribed here and removed in OnDestroy; day end goes to PassedOut, while day-state
        // changes and time skips both go to RefreshSurrounding.
        TimeManager.OnDayStart += OnDayStart;
        TimeManager.OnDayEnd += PassedOut;
        TimeManager.OnDayStateChange += OnDayStateChange;
        TimeManager.OnSkipTime += OnSkipTime;
    }

    private void OnDestroy()
    {
        TimeManager.OnDayStart -= OnDayStart;
        TimeManager.OnDayEnd -= PassedOut;
        TimeManager.OnDayStateChange -= OnDayStateChange;
        TimeManager.OnSkipTime -= OnSkipTime;
        // Cleared so other code reading Instance after this player is destroyed gets null rather
        // than a destroyed object.
        instance = null;
    }

    /// <summary>
    /// Applies the saved character colours to the cached material instances from Awake.
    /// </summary>
    public void InitCreationMC()
    {
        PlayerData.UPDATE_CHARACTER_COLOR(ref torsoMaterial, ref hairMaterial);
    }
    #endregion

    #region Condition Trigger

    /// <summary>
    /// Resolves the Enemy behind an attack collider from the collider's object, its parent or its
    /// grandparent, so an attack collider is expected to sit at most two levels below its Enemy.
    /// Dead enemies are ignored; otherwise the player is knocked back, the damage from
    /// BattleCalculator is subtracted, open UI is closed and battle feedback plays.
    /// </summary>
    private void MC_HIT(Collider2D col)
    {
        // Makes the body a trigger while hit; Reset turns it back into a solid collider.
        circleCollider.isTrigger = true;
        Enemy enemy = null;
        int colLayer = col.gameObject.layer;
        if (col.gameObject.GetComponent<Enemy>() != null)
            enemy = col.gameObject.GetComponent<Enemy>();
        else if (col.gameObject.transform.parent.GetComponent<Enemy>() != null)
            enemy = col.gameObject.transform.parent.GetComponent<Enemy>();
        else
            enemy = col.gameObject.transform.parent.parent.GetComponent<Enemy>();

        if (enemy.IS_DIED)
            return;

        Hit(enemy.POSITION, this.POSITION);
        bool isCrit = false;
        int realDmg = 0;

        VibrationManager.Instance.PlayVibration(0.3f, 0.3f, 0.3f);
        BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_Impact_Monster_Bump, POSITION, Vector3.zero, Vector3.zero, 22);

        // realDmg comes back as a positive amount and is negated, so a result of 12 becomes a
        // health change of -12 with stamina and the third value unchanged.
        BattleCalculator.Calculator(CharacterIDEnum.CharacterType.PLAYER, this, enemy, out isCrit, out realDmg);
        characterStatus.CalculateStatus(-realDmg, 0, 0);
        UIManager.REMOVE_ALL_ACTIVE_UI();

        Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Monster_CorrectB, gameObject);
        Chemist_BGM.PLAY_BATTLE_FIGHTING();
    }

    /// <summary>
    /// Reacts only to the enemy-attack layer, not while dashing and only with health above zero;
    /// IsHitted stops a second hit before Reset clears it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if ((col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_ENEMY_ATTACK)) && characterAnimation.CurrentAnimation != GlobalEnum.TypeAnimation.Dash && characterStatus.GetStatus.Health > 0)
        {
            if (IsHitted)
                return;

            if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_ENEMY_ATTACK))
            {
                BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_Impact_Monster_Attack, POSITION, Vector3.zero, Vector3.zero, 22);
            }
            MC_HIT(col);
        }
    }

    /// <summary>
    /// Repeats the hit check while the player stays inside an attack collider, additionally
    /// requiring stamina above zero, so once Reset clears IsHitted a lingering hitbox can hit
    /// again.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if ((col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_ENEMY_ATTACK)) && characterAnimation.CurrentAnimation != GlobalEnum.TypeAnimation.Dash && characterStatus.GetStatus.Health > 0 && characterStatus.GetStatus.Stamina > 0 && !IsHitted)
        {
            MC_HIT(col);
        }
    }
    #endregion

    #region Update
    /// <summary>
    /// Event handling runs first so waypoint movement and event state are current before control
    /// input and animation are processed in this frame.
    /// </summary>
    public override void CharacterUpdate()
    {
        UPDATE_EVENT();
        UPDATE_CONTROL();
        UPDATE_ANIMATION();
        // The chunk check runs only in the city field and only outside events.
        if (!ChemistEventManager.ON_EVENT && RegionDataManager.GET_CURRENT_FIELD_ID == GlobalEnum.FieldID.MAP_CITY)
            RegionDataManager.CHUNK_TEST(POSITION);
    }

    /// <summary>
    /// Runs the base character update, then shapes stick input into movement, feeds the animation
    /// player, adds the attack nudge and finally moves. When control is inactive the animation is
    /// still updated with zero input and the method returns before Move.
    /// </summary>
    public void UPDATE_ANIMATION()
    {
        staminaReminder.StaminaReminderUpdate();
        base.CharacterUpdate();
        Vector2 input = new Vector2(controller.Rotate.X, controller.Rotate.Y);
        // Event movement does not pass through here; the event code moves the transform directly,
        // so returning early leaves it unaffected.
        if (!IsControllerActive)
        {
            input = Vector2.zero;
            characterAnimation.UPDATE(ref input, pushedAction, currentDirection, interactiveObject, interactObjectList, isHoldButton, isRelease, isUseSkill);
            return;

        }

        // MOVEMENT ANIMATION

        if (characterAnimation.SelectedSetting.disableHorizontal && characterAnimation.SelectedSetting.disableVertical)
            input = Vector2.zero;
        else
            input = new Vector2(characterAnimation.SelectedSetting.disableHorizontal ? 0 : input.x, characterAnimation.SelectedSetting.disableVertical ? 0 : input.y);

        // Diagonal input is clamped per axis from the raw stick values before normalisation, so
        // (1, 1) becomes (0.7, 0.7) while a single-axis push keeps its full value.
        if (input.x != 0 && input.y != 0)
            input = new Vector2(Mathf.Clamp(controller.Rotate.X, -0.7f, 0.7f), Mathf.Clamp(controller.Rotate.Y, -0.7f, 0.7f));

        input = FungsiJagat.NormalizeInput(input);
        // Only a non-zero input can change facing; when SetDirection reports true the animation is
        // reset so the clip restarts for the new direction.
        if (input != Vector2.zero && SetDirection(input))
            characterAnimation.Reset();

        characterAnimation.UPDATE(ref input, pushedAction, currentDirection, interactiveObject, interactObjectList, isHoldButton, isRelease, isUseSkill);

        // The token has now reached the animation player, so it is consumed to keep a press from
        // firing again on the next frame.
        if (pushedAction != "NONE")
        {
            pushedAction = "NONE";
        }

        // OVERLAY
        characterOverlay.UPDATE();
        // During an attack, with the stick held and the animation on frame 2 of any attack or
        // skill clip, the movement input is replaced once by the facing direction's vector scaled
        // by setting.ATTACK_MOVE, giving a short forward step.
        if (characterAnimation.animState == GlobalEnum.AnimState.ATTACK && !isAttMove && (controller.Rotate.X != 0 || controller.Rotate.Y != 0))
        {
            bool isAttFrameOk = false;
            switch (characterAnimation.CurrentAnimation)
            {
                case GlobalEnum.TypeAnimation.Atk1:
                case GlobalEnum.TypeAnimation.Atk1B:
                    if (characterAnimation.CurrentFrame == 2)
                    {
                        isAttFrameOk = true;
                    }
                    break;
                case GlobalEnum.TypeAnimation.Atk2:
                case GlobalEnum.TypeAnimation.Atk2B:
                    if (characterAnimation.CurrentFrame == 2)
                    {
                        isAttFrameOk = true;
                    }
                    break;
                case GlobalEnum.TypeAnimation.Atk3:
                case GlobalEnum.TypeAnimation.Atk3B:
                    if (characterAnimation.CurrentFrame == 2)
                    {
                        isAttFrameOk = true;
                    }
                    break;

                case GlobalEnum.TypeAnimation.Skill1:
                    if (characterAnimation.CurrentFrame == 2)
                    {
                        isAttFrameOk = true;
                    }
                    break;
                case GlobalEnum.TypeAnimation.Skill2:
                    if (characterAnimation.CurrentFrame == 2)
                    {
                        isAttFrameOk = true;
                    }
                    break;
                case GlobalEnum.TypeAnimation.Skill3:
                    if (characterAnimation.CurrentFrame == 2)
                    {
                        isAttFrameOk = true;
                    }
                    break;
                default:
                    break;
            }

            if (isAttFrameOk)
            {
                isAttMove = true;
                tempTypeAnimation = characterAnimation.CurrentAnimation;
                // For example, facing right with ATTACK_MOVE set to 3, Move receives 3 times the
                // vector for Right instead of the stick input for this frame.
                input = FungsiJagat.GetVectorFromDirection(this.currentDirection) * setting.ATTACK_MOVE;
            }
        }
        else
        {
            // The latch clears when the attack state ends, or when a combo moves to a different
            // animation than the one that stepped, which allows the next hit of the combo to step
            // again.
            if ((isAttMove && characterAnimation.animState != GlobalEnum.AnimState.ATTACK) || (characterAnimation.CurrentAnimation != tempTypeAnimation && characterAnimation.IsCombo()))
            {
                isAttMove = false;
                tempTypeAnimation = GlobalEnum.TypeAnimation.NONE;
            }
        }
        // FOOTSTEP
        if (input == Vector2.zero)
        {
            characterDust.Reset();
            characterFootStep.RESET_FOOTSTEP();
        }
        else
        {
            characterFootStep.PLAY_FOOTSTEP();
            if (isRelease)
            {
                // A pending release while moving clears the action flags and IsHitted through
                // Reset.
                Reset();
            }
        }
        characterDust.UPDATE();
        // MOVE

        Move(input.x, input.y);
    }


    /// <summary>
    /// The token is emptied before any guard, so frames with control off, input buttons disabled by
    /// the animation or control blocked by an event end with no action reaching the animation
    /// player.
    /// </summary>
    public void UPDATE_CONTROL()
    {
        pushedAction = string.Empty;
        if (!IsControllerActive)
            return;

        if (_characterAnimation.DisableInputButtons)
            return;

        if (ControllerManager.DISABLE_CONTROL_BY_EVENT)
            return;

        switch (playerState)
        {
            case PlayerState.INGAME:
                CharacterIngameControl();
                break;
            case PlayerState.EVENT:
                break;
            case PlayerState.SIT:
                CharacterSitControl();
                break;
        }
    }

    /// <summary>
    /// Reads each button in a fixed order; menu buttons return at once, interaction claims the
    /// frame before attacking, and any frame nothing claimed ends with "NONE".
    /// </summary>
    private void CharacterIngameControl()
    {
        bool isInteractionButtonMapped = false;
        #region SITUATION
        // Whistling calls the dog and plays its own animation, but is ignored while seated.
        if (controller.R2_BUTTON.WasPressed && !onSeat)
        {
            DogieManager.Instance.WHISTLE();
            characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Whistle);
            Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Character_MC_Whistle,
                transform.position);
        }
        #endregion

        #region BUTTON
        // Opening the journal also fades the saved clinic horn sound; the early return leaves the
        // token empty, and UPDATE_ANIMATION sets it to "NONE" afterwards.
        if (controller.START_BUTTON.WasPressed || controller.ESC_BUTTON.WasPressed)
        {
            UIManager.JOURNAL_UI.Call(true);
            Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Slide_Journal);
            Chemist_SFX.FADE_SFX_SAVED(AudioEnum.SFXID.SFX_Object_Clinic_Horn, gameObject, 0f);
            return;
        }

        if (controller.SELECT_BUTTON.WasPressed)
        {
            UIManager.WORLD_MAP_UI.Call(true);
            return;
        }

        if (controller.SEGITIGA.WasPressed)
        {
            UIManager.INVENTORY_UI.Call(true);
            return;
        }


        #region INTERACTION
        if (controller.R3_BUTTON.WasPressed)
        {
            characterInteractible.SelectInteract();
            playerInteractionUI.TargetChange(characterInteractible.GetCurrentSelectedIndex);
        }

        // Confirm or the left mouse button interacts only when no animation is running, no action
        // has been claimed, the pool lists at least one option and the player is not sitting.
        if (controller.CONFIRM_BUTTON.WasPressed || Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (!characterAnimation.IsAnimate && pushedAction == "")
            {
                bool isHaveInteract = _characterInteract.GetInteractStringList.Count > 0;
                if (characterAnimation.CurrentAnimation != GlobalEnum.TypeAnimation.Sit && isHaveInteract)
                {
                    characterInteractible.Interact();
                    pushedAction = "NONE";
                    // Marks the frame as used by interaction so the same left-mouse click does not
                    // also start an attack below.
                    isInteractionButtonMapped = true;
                }
            }
        }

        #endregion

        // An attack needs an unclaimed frame, a field that allows weapons and stamina left; with
        // empty stamina the reminder is shown instead.
        if (controller.PETAK.WasPressed || Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (pushedAction == "" && !isInteractionButtonMapped)
            {
                if (RegionDataManager.WEAPON_ALLOWED)
                {
                    if (!characterStatus.isEmptyStamina)
                    {
                        pushedAction = "PETAK";
                        isAttacking = true;
                        isHoldButton = false;
                        isRelease = false;
                        isUseSkill = false;

                    }
                    else
                    {
                        staminaReminder.Call();
                    }
                }
            }
        }

        // Releasing PETAK ends both the attack and the hold, whatever else happened this frame.
        if (controller.PETAK.WasReleased)
        {
            ReleaseAction();
        }

        if (controller.SILANG.WasPressed)
        {
            if (!characterAnimation.IsAnimate && pushedAction == "")
            {
                pushedAction = "SILANG";

            }
        }

        // L1 and R1 step the tools HUD by -1 and +1, only when no animation is running and nothing
        // has claimed the frame.
        if (controller.L1_BUTTON.WasPressed)
        {
            if (!characterAnimation.IsAnimate && pushedAction == "")
            {
                UIManager.GAME_HUD.GetToolsHUD.ChangeTools(-1);
            }
        }

        if (controller.R1_BUTTON.WasPressed)
        {
            if (!characterAnimation.IsAnimate && pushedAction == "")
            {
                UIManager.GAME_HUD.GetToolsHUD.ChangeTools(1);
            }
        }

        if (controller.SHORTCUT_LEFT.WasPressed)
        {
            QuestDataManager.CHANGE_QUEST_TARGET(-1);
        }

        // The right shortcut and the quest-navigation button both advance the quest target.
        if (controller.SHORTCUT_RIGHT.WasPressed || controller.QUEST_NAVIGATION.WasPressed)
        {
            QuestDataManager.CHANGE_QUEST_TARGET(1);
        }

        #endregion
        if (pushedAction == string.Empty)
            pushedAction = "NONE";
    }

    /// <summary>
    /// Any button pressed this frame stands the player up, but only once the Sit animation is the
    /// current one.
    /// </summary>
    private void CharacterSitControl()
    {
        if (characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Sit)
        {
            if (pressAnyButton)
            {
                StandUpFromChair();
            }
        }

    }

    /// <summary>
    /// Only active in the EVENT state; eventStateAct is set from the waypoint type in
    /// SetEventWaypoint and reset to NONE by OnWaypointReach, so nothing runs between one waypoint
    /// being reached and the next being set.
    /// </summary>
    private void UPDATE_EVENT()
    {
        if (playerState == PlayerState.EVENT)
        {
            switch (eventStateAct)
            {
                case ChemistEventEnum.EventStateAct.NONE:
                    break;
                case ChemistEventEnum.EventStateAct.BATH:
                    EventBath();
                    break;
                case ChemistEventEnum.EventStateAct.IDLE:
                case ChemistEventEnum.EventStateAct.MOVE:
                case ChemistEventEnum.EventStateAct.REVERSE:
                    EventIdle();
                    break;
                case ChemistEventEnum.EventStateAct.SIT:
                    // The waypoint carries both the chair reference and the chair name that
                    // EventSit searches for.
                    EventSit(destPoint.guidReference, destPoint.interactString);
                    break;
                case ChemistEventEnum.EventStateAct.INTERACT_WITH_OBJECT:
                    EventInteract();
                    break;
                case ChemistEventEnum.EventStateAct.FADE_IN:
                    EventFadeIn();
                    break;
                case ChemistEventEnum.EventStateAct.FADE_OUT:
                    EventFadeOut();
                    break;
            }
        }
    }
    #endregion

    #region Tools
    private void ReleaseAction()
    {
        isHoldButton = false;
        isAttacking = false;
    }

    /// <summary>
    /// Returns true when a cast target existed and was interacted with; EventSit uses the result to
    /// mark the player seated.
    /// </summary>
    private bool InteractWithObject()
    {
        if (interactiveObject != null)
        {
            interactiveObject.Interact(this);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Copies the tool's status, animations, weapon type and animator lists into the character.
    /// Power multipliers and the combo list are applied only when the tool is a weapon, so a
    /// non-weapon tool leaves the previous values in place.
    /// </summary>
    public void SetSelectedTools(ToolsData _selected)
    {
        selectedTools = _selected;
        characterStatus.SetStatusTools(SelectedTools.NormalStatus);
        selectedAtk = selectedTools.NormalAnimation;
        selectedSkill = selectedTools.SkillAnimation;
        selectedWeaponType = selectedTools.WeaponType;

        if (selectedTools is ToolsData_Weapon)
            _characterStatus.SetPowerMultipliers((selectedTools as ToolsData_Weapon).PowerMultipliers);

        characterAnimation.DATA_TOOLS_LIST = selectedTools.DataAnimatorList;
        characterAnimation.DATA_PARTICLE_LIST = selectedTools.DataAnimatorParticleList;

        ToolsData_Weapon comboList = selectedTools as ToolsData_Weapon;
        if (comboList != null)
            Instance.characterAnimation.ComboAtk = comboList.ComboList;
    }
    #endregion

    #region Controller
    /// <summary>
    /// Takes the shared controller, registers this object as its receiver and switches to game
    /// controls.
    /// </summary>
    public void InitController()
    {
        controller = ControllerManager.GET_CONTROLLER;
        ControllerManager.ASSIGN_CONTROLLER(this);
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
    }

    /// <summary>
    /// Both this object's flag and ControllerManager's global flag must be true; OnPlayerWakeUp and
    /// RESET_NEW_DAY change only the global one.
    /// </summary>
    public bool IsControllerActive { get { return controlActive && ControllerManager.CONTROL_ACTIVE; } }
    public void EnableController()
    {
        controlActive = true;
    }
    public void DisableController()
    {
        controlActive = false;
    }

    public ControllerEnum.ControlType GetControllerType
    {
        get { return ControllerEnum.ControlType.GAME; }
    }
    #endregion

    #region Movement
    /// <summary>
    /// Refreshes the blocked directions, replaces input with the knockback vector while knockback
    /// time remains, redirects input that points into a blocked direction, and scales extra speed
    /// from the animation setting before handing off to the base move.
    /// </summary>
    protected override void Move(float _x, float _y)
    {
        // Sitting freezes movement completely, including knockback.
        if (characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Sit)
            return;
        Vector2 input = new Vector2(_x, _y);
        // Each of the eight direction indices is probed so ListRestrictedToMoved reflects the
        // surroundings before it is read below.
        for (int i = 0; i < 8; i++)
        {
            raycastCharacterCircle.CheckPossibleToMove(i);
        }

        if (stateMove == GlobalEnum.StateMove.KNOCK_BACK && durationKnockback > 0)
        {
            // Knockback time counts down by the frame time; for example 0.3 seconds lasts about 18
            // frames at 60 fps, and the frame after it reaches zero returns the character to
            // normal movement with no extra speed.
            durationKnockback -= Time.deltaTime;

            input = movementKnockback;

        }
        else if (stateMove == GlobalEnum.StateMove.KNOCK_BACK && durationKnockback <= 0)
        {
            stateMove = GlobalEnum.StateMove.MOVE;
            energyExtraSpeed = 0;
        }

        GlobalEnum.Direction facing = GlobalEnum.Direction.None;
        if (input != Vector2.zero)
            facing = FungsiJagat.GetDirection(input);

        // Zero input gives Direction.None, so redirection applies only when the player is actually
        // pushing toward a blocked direction.
        if (raycastCharacterCircle.ListRestrictedToMoved.Contains(facing))
        {
            Vector2 tempInput;
            SmoothMovement(facing, out tempInput);

            input.x = tempInput.x;
            input.y = tempInput.y;

        }

        // extraSpeed is a percentage of the status speed: for example extraSpeed 20 with Speed 150
        // gives ExtraSpeed 30.
        ExtraSpeed = _characterAnimation.SelectedSetting.extraSpeed * characterStatus.GetStatus.Speed / 100f;
        base.Move(input.x, input.y);
    }

    /// <summary>
    /// Redirects a blocked move to one of the two neighbouring directions. A neighbour counts as
    /// open only when its circle ray hits nothing and it is not restricted; exactly one open
    /// neighbour becomes the new move, while both open or both closed stop the character.
    /// </summary>
    void SmoothMovement(GlobalEnum.Direction curDir, out Vector2 move)
    {
        List<GlobalEnum.Direction> nextDir = FungsiJagat.GetNeighborDirection(curDir);

        Vector2 next1 = FungsiJagat.GetVectorFromDirection(nextDir[0]);
        Vector2 next2 = FungsiJagat.GetVectorFromDirection(nextDir[1]);
        bool dirNext1 = !raycastCharacterCircle.IsRayCircleCollideWithObject(next1, 20, 0) && !raycastCharacterCircle.ListRestrictedToMoved.Contains(nextDir[0]);
        bool dirNext2 = !raycastCharacterCircle.IsRayCircleCollideWithObject(next2, 20, 1) && !raycastCharacterCircle.ListRestrictedToMoved.Contains(nextDir[1]);
        if (dirNext1 && dirNext2)
        {
            move = Vector2.zero;
            return;
        }
        else if (dirNext1)
        {
            move = FungsiJagat.GetVectorFromDirection(nextDir[0]);
            return;
        }
        else if (dirNext2)
        {
            move = FungsiJagat.GetVectorFromDirection(nextDir[1]);
            return;
        }
        move = Vector2.zero;
    }
    #endregion

    #region Interaction
    /// <summary>
    /// Runs only while OptimizationManager.CIRCLE_CAST_MC is enabled. Casts a circle of radius 20
    /// for 30 units along the facing ray against NPC, interactive-object and door layers, firing
    /// exit and enter callbacks only when the hit object changes.
    /// </summary>
    private void CheckInteractiveObject()
    {
        if (!OptimizationManager.CIRCLE_CAST_MC)
            return;

        RaycastHit2D hit = Physics2D.CircleCast(transform.localPosition + (Vector3)offsetPosition, 20, this.rayDirection, 30, rayLayerTest);

        // A hit collider without IInteractiveObject leaves the current target and its list
        // unchanged.
        if (hit.collider != null)
        {
            IInteractiveObject temp = hit.collider.GetComponent<IInteractiveObject>();

            if (temp != null)
            {
                // On a new target every earlier object gets its exit callback before the list is
                // cleared and the new one gets its enter callback.
                if (interactiveObject != temp)
                {
                    for (int i = 0; i < listInteract.Count; i++)
                    {
                        listInteract[i].OnTriggerExit();
                    }
                    listInteract.Clear();
                    temp.OnTriggerEnter();
                    interactiveObject = temp;
                    listInteract.Add(interactiveObject);
                }
            }
        }
        else
        {
            if (interactiveObject != null)
            {
                interactiveObject.OnTriggerExit();
                if (listInteract.Contains(interactiveObject))
                    listInteract.Remove(interactiveObject);
                interactiveObject = null;
            }
        }
    }
    #endregion

    #region Has Been Fainted
    /// <summary>
    /// Ignored while already hit or during an event; otherwise IsHitted stays set until Reset, so
    /// later hits are dropped until then.
    /// </summary>
    public void Hit(Vector3 currentPos = new Vector3(), Vector3 targetPos = new Vector3(), float powerKnockback = 1f, float power = 0.15f)
    {
        if (IsHitted || ChemistEventManager.ON_EVENT)
            return;

        IsHitted = true;
        // Knockback extra speed is 100 times power, so the default power of 0.15 gives 15.
        energyExtraSpeed = 100 * power;
        KnockBack(powerKnockback, currentPos, targetPos);

        // A knockback that would push the player into a blocked direction is cancelled so the hit
        // does not shove the body into the wall.
        if (raycastCharacterCircle.ListRestrictedToMoved.Contains(FungsiJagat.GetDirectionFromVector(movementKnockback)))
        {
            movementKnockback = Vector2.zero;
        }

        StartCoroutine(characterAnimation.HitAnimation());
    }
    #endregion

    #region Check Collide Object
    /// <summary>
    /// Moves the player and camera to the new spot; the small Move call runs the raycast and
    /// movement pipeline once at the new position. fieldID is not read here.
    /// </summary>
    public void EnterArea(Vector3 _pos, GlobalEnum.FieldID fieldID)
    {
        this.SetPosition(_pos);
        this.Move(0.1f, 0f);
        World.GET_GAME_CAMERA.SetCameraPosition(_pos);
    }
    #endregion

    #region Day State
    /// <summary>
    /// Start-of-day sequence: respawn at the bed, restore status, release any chair, switch the
    /// night light off, and restore the collider that PassedOut and Fainted disabled, as a solid
    /// body.
    /// </summary>
    private void OnDayStart(object sender, EventArgs e)
    {
        BedPosition();
        RESET_NEW_DAY();
        ResetChair();
        personalLight.SetActive(false);
        circleCollider.enabled = true;
        circleCollider.isTrigger = false;
        PlayerData.TrustPenaltyUpdate();
        RegionDataManager.REFRESH_FIELD_ID(this.POSITION);
        playerState = PlayerState.INGAME;
    }

    private void OnSkipTime(object sender, EventArgs e)
    {
        RefreshSurrounding();
    }
    private void OnDayStateChange(object sender, EventArgs e)
    {
        RefreshSurrounding();
    }

    /// <summary>
    /// Turns the personal light on in the evening, night and midnight states; it never switches the
    /// light off, which happens only in OnDayStart.
    /// </summary>
    private void RefreshSurrounding()
    {
        RegionDataManager.REFRESH_ACTIVE_FIELD_LIGHT();

        var dayState = TimeManager.GET_CURRENT_DAYSTATE;
        if (dayState == TimeEnum.DayState.EVENING || dayState == TimeEnum.DayState.EVENING_2
            || dayState == TimeEnum.DayState.EVENING_3 || dayState == TimeEnum.DayState.NIGHT
            || dayState == TimeEnum.DayState.NIGHT_2 || dayState == TimeEnum.DayState.NIGHT_3
            || dayState == TimeEnum.DayState.MIDNIGHT)
        {
            personalLight.SetActive(true);
        }
    }
    #endregion

    #region Interaction
    /// <summary>
    /// Succeeds only on an empty chair: the player faces the chair's direction, plays Sit,
    /// registers with the chair at its offset, hides its shadow and enters the SIT state. A taken
    /// chair clears chairObject and returns false.
    /// </summary>
    public override bool Sit(ChairObject _chair)
    {
        chairObject = _chair;
        if (chairObject.IsEmpty)
        {
            SetDirection(_chair.GetSitDirection);
            extraDirection = _chair.GetSitDirection;
            characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Sit);
            chairObject = _chair;
            chairObject.Set(this, offsetPosition);
            GetShadow.gameObject.SetActive(false);
            onSeat = true;
            playerState = PlayerState.SIT;
            return true;
        }
        else
        {
            chairObject = null;
            return false;
        }
    }

    /// <summary>
    /// Event version of Sit: emptiness is checked through ChemistEventPlayer, and neither
    /// chairObject nor the player state changes, so StandUpFromChair does not apply; ResetSitEvent
    /// clears onSeat instead.
    /// </summary>
    bool SitEvent(ChairObject _chairEvent)
    {
        if (ChemistEventPlayer.Instance.IsEmptyChairEvent(_chairEvent))
        {
            SetDirection(_chairEvent.GetSitDirection);
            extraDirection = _chairEvent.GetSitDirection;
            characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Sit);
            _chairEvent.SetEvent(this, offsetPosition);
            GetShadow.gameObject.SetActive(false);
            onSeat = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Requires chairObject from a successful Sit; the player is placed at the chair's recorded
    /// stand position, faces down and returns to the INGAME state.
    /// </summary>
    public override void StandUpFromChair()
    {
        transform.position = chairObject.GetLastStandPosition;
        characterAnimation.ReturnToIdle(GlobalEnum.Direction.Bottom);
        ResetChair();
        playerState = PlayerState.INGAME;
    }

    /// <summary>
    /// Safe to call when not seated, as OnDayStart does: it releases the chair only if one is held,
    /// brings back the shadow and re-enables interactibles.
    /// </summary>
    private void ResetChair()
    {
        if (chairObject != null)
        {
            chairObject.Reset(this);
            chairObject = null;
        }
        if (!GetShadow.activeSelf)
            GetShadow.gameObject.SetActive(true);
        onSeat = false;
        characterInteractible.SetActiveInteractible(true);
    }

    public void Eat()
    {
        SetDirection(GlobalEnum.Direction.Bottom);
        _characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Eat);
    }
    #endregion

    #region Bed

    /// <summary>
    /// MonoBehaviour.Invoke calls BedPosition by name after five seconds.
    /// </summary>
    public void GoToBedFromLoad()
    {
        Invoke(nameof(BedPosition), 5f);
    }

    /// <summary>
    /// Puts the player back in the city at spawnPos facing down, plays ACTION13 when the current
    /// hour is 6 and Sad otherwise, and then waits before waking the player.
    /// </summary>
    public void BedPosition()
    {
        RegionDataManager.SET_NEW_REGION(GlobalEnum.MapRegion.CITY, true, false);
        characterAnimation.ReturnToIdle(GlobalEnum.Direction.Bottom);
        SetPosition(spawnPos);
        if (TimeManager.GET_TIME_IN_HOUR == 6)
            PlayActionClip(GlobalEnum.TypeAnimation.ACTION13, GlobalEnum.Direction.Bottom);
        else
            PlayActionClip(GlobalEnum.TypeAnimation.Sad, GlobalEnum.Direction.Bottom);


        // A tween from 0 to 1 serves only as a timer: 0.5 seconds normally, 1.5 seconds when a
        // wake-up event is stacked.
        float delay = 0.5f + ((ChemistEventManager.IsEventTriggerWakeUpStack) ? 1f : 0f);
        LeanTween.value(0, 1, delay).setOnComplete(OnPlayerWakeUp);
    }

    /// <summary>
    /// A triggered wake-up event hides the HUD and leaves global control as it is; an active
    /// navigation tutorial opens the tutorial and enables control; otherwise control is simply
    /// enabled.
    /// </summary>
    private void OnPlayerWakeUp()
    {
        QuestDataManager.QUEST_FAIL_REPORT();
        if (ChemistEventManager.TRIGGER_WAKE_UP_EVENT())
        {
            UIManager.GAME_HUD.Hide(null);
            return;
        }

        if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.NAVIGATION) == TutorialEnum.TutorialState.ACTIVE)
        {
            UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.NAVIGATION);
            ControllerManager.CONTROL_ACTIVE = true;
            return;
        }

        ControllerManager.CONTROL_ACTIVE = true;
    }


    /// <summary>
    /// Day-end handler: the collider is disabled so no further hits land, the HUD hides, the
    /// passed-out animation and delayed sound play, and two seconds later the sleep UI opens and
    /// one passed-out achievement step is counted.
    /// </summary>
    void PassedOut(object s, EventArgs e)
    {
        circleCollider.enabled = false;
        UIManager.GAME_HUD.Hide(null);
        characterAnimation.PassedOut();
        StartCoroutine(SFX_FAINTED(delaySfxPassedout));
        LeanTween.value(0, 1, 2f).setOnComplete(() =>
        {
            UIManager.SLEEP_UI.PassedOut();
            AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.PASSED_OUT, 1);
        }
        );
    }

    /// <summary>
    /// Waits the given delay before playing the fainted sound at the player's position at that
    /// moment.
    /// </summary>
    IEnumerator SFX_FAINTED(float delay)
    {
        yield return new WaitForSeconds(delay);
        Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Character_MC_Fainted, transform.position);
    }

    /// <summary>
    /// Like PassedOut but with a one-second delay before the sleep UI; the neutral passed-out event
    /// is activated only if its state is still NONE, so it starts once.
    /// </summary>
    public void Fainted()
    {
        circleCollider.enabled = false;
        UIManager.GAME_HUD.Hide(null);
        characterAnimation.DoFainted();
        StartCoroutine(SFX_FAINTED(delaySfxFainted));
        if (ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_PASSED_OUT) == EventState.NONE)
        {
            ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_PASSED_OUT, 0);
        }
        LeanTween.value(0, 1, 1f).setOnComplete(() =>
        {
            UIManager.SLEEP_UI.PassedOut();
        }
        );
    }
    #endregion

    #region Woodstone Notification
    [SerializeField] private WoodStoneNotificationUI woodStoneNotificationPrefab;
    [SerializeField] private Transform woodStoneNotificationContainer;
    private List<WoodStoneNotificationUI> woodStoneNotifiationList;

    public void CallWoodStoneNotification(ItemEnum.ItemID _itemID)
    {
        GetInactiveWoodStoneNotificationUI.Call(_itemID);
    }

    /// <summary>
    /// Returns the first inactive notification in list order; when all are active a new one is
    /// instantiated, added to the pool for reuse and handed straight to Call.
    /// </summary>
    WoodStoneNotificationUI GetInactiveWoodStoneNotificationUI
    {
        get
        {
            WoodStoneNotificationUI find = null;
            var length = woodStoneNotifiationList.Count;

            for (int i = 0; i < length; i++)
            {
                if (!woodStoneNotifiationList[i].isActive)
                {
                    find = woodStoneNotifiationList[i];
                    break;
                }
            }

            if (find == null)
            {
                find = Instantiate(woodStoneNotificationPrefab, woodStoneNotificationContainer);
                woodStoneNotifiationList.Add(find);
            }

            return find;
        }
    }
    #endregion

    #region Control
    /// <summary>
    /// Both restore values default to 100 and are passed unchanged to the status reset. If another
    /// control scheme is active, game controls are selected but left globally inactive until
    /// OnPlayerWakeUp enables them.
    /// </summary>
    private void RESET_NEW_DAY(int restoreHP = 100, int restoreStamina = 100)
    {
        BattleController.Instance.RESET();
        _characterStatus.ResetStatus(restoreHP, restoreStamina);
        characterOverlay.IsActive(false);
        if (UIManager.GAME_HUD != null)
        {
            UIManager.GAME_HUD.GetHpBarHUD.SetBar(_characterStatus.curHealth);
            UIManager.GAME_HUD.GetStaminaBarHUD.SetBar(_characterStatus.curStamina);
        }

        if (ControllerManager.CURRENT_ACTIVE_CONTROL != ControllerEnum.ControlType.GAME)
        {
            ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
            ControllerManager.CONTROL_ACTIVE = false;
        }
    }
    #endregion

    #region Interactible Pool
    /// <summary>
    /// Callback from the interactible pool; redraws the option list and moves the UI highlight to
    /// the pool's selected index.
    /// </summary>
    private void ShowInteractiveList(object s, EventArgs e)
    {
        RefreshInteractable();
        playerInteractionUI.TargetChange(characterInteractible.GetCurrentSelectedIndex);
    }

    private void InteractTest(object s, EventArgs e)
    {
        // The sender must implement IInteractiveObject, or this cast throws InvalidCastException.
        IInteractiveObject tempInteractiveObject = (IInteractiveObject)s;
    }

    /// <summary>
    /// An empty option list hides the interaction UI instead of showing an empty one.
    /// </summary>
    public void RefreshInteractable()
    {
        if (_characterInteract.GetInteractStringList.Count > 0)
        {
            playerInteractionUI.Call(_characterInteract.GetInteractStringList);
        }
        else
        {
            playerInteractionUI.Hide();
        }
    }
    #endregion

    #region Event Trigger
    public void AddEvent(string _id, GlobalEnum.PlayerTriggerCondition _triggerCondition)
    {
        // The trigger condition is stored as its enum name string.
        playerTriggerEvent.SET_ID(_id, _triggerCondition.ToString());
    }

    public void RemoveEvent(ChemistEventEnum.ChemistEventID id)
    {
        playerTriggerEvent.REMOVE_ID(id);
    }
    #endregion

    #region Localize Event Set
    /// <summary>
    /// Sets the player element states up based on the event.
    /// </summary>
    /// <param name="_isDynamic"></param>
    public override void SetCharacterOnEvent(bool _isDynamic)
    {
        // Entering an event stops free control; eventStateAct stays NONE and destPoint null until
        // SetEventWaypoint gives the first target.
        playerState = PlayerState.EVENT;
        eventStateAct = ChemistEventEnum.EventStateAct.NONE;
        destPoint = null;

        isNextMove = false;
        characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);
        characterAnimation.IsAnimate = false;
    }
    /// <summary>
    /// Sets the player states back to default.
    /// </summary>
    public override void SetCharacterOnGame()
    {
        // Restores normal play: status speed, shadow, interactibles, idle animation and full
        // opacity after any event fade.
        playerState = PlayerState.INGAME;
        eventStateAct = ChemistEventEnum.EventStateAct.NONE;
        moveSpeed = characterStatus.GetStatus.Speed;
        if (!_characterShadow.activeSelf)
            SetShadow(true);
        characterInteractible.SetActiveInteractible(true);

        characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);
        characterAnimation.IsAnimate = false;
        ResetAlpha();
    }

    /// <summary>
    /// Sets the waypoint for the player character.
    /// </summary>
    /// <param name="_waypoint"></param>
    /// <param name="_isNextMove"></param>
    public override void SetEventWaypoint(NPCWaypoint _waypoint, bool _isNextMove, bool _isReversed)
    {
        // The waypoint is cloned so the position shift below does not change the caller's
        // waypoint.
        var tempWaypoint = new NPCWaypoint();
        tempWaypoint.Clone(_waypoint);

        destPoint = tempWaypoint;
        idleDelay = tempWaypoint.WAYPOINT_WAIT_TIME;
        timeElapsed = 0f;
        isNextMove = _isNextMove;
        // The facing is worked out from the unshifted waypoint position, before the offset is
        // subtracted on the next line.
        eventDir = FungsiJagat.GetDirectionFromVector((destPoint.WAYPOINT_POSITION - (Vector2)transform.position).normalized);

        // The stored target is shifted by the body offset so the transform stops where the offset
        // point meets the waypoint; for example a waypoint at (100, 50) with offset (0, 8) becomes
        // a target of (100, 42).
        destPoint.WAYPOINT_POSITION = _waypoint.WAYPOINT_POSITION - offsetPosition;

        // The waypoint type is matched to EventStateAct by name, so a type with no same-named
        // state only logs a message.
        if (Enum.TryParse(destPoint.WAYPOINT_TYPE.ToString(), result: out eventStateAct) == false)
        {
            Debug.Log(destPoint.WAYPOINT_TYPE.ToString() + " WAYPOINT TYPE NOT AVAILABLE FOR PLAYER!");
        }

        float _speed = tempWaypoint.WAYPOINT_SPEED;
        // A speed of zero or less falls back to 100.
        if (_speed <= 0)
        {
            _speed = 100;
        }
        SetEventMoveSpeed(_speed);

        if (_isReversed)
            SetReverseFacingDirection();
        else
            SetFacingDirection();
    }

    public void ResetSitEvent()
    {
        onSeat = false;
    }

    #endregion

    #region Localize Movement
    /// <summary>
    /// Move towards waypoint.
    /// </summary>
    public override void MoveToWaypoint()
    {
        // Moves along X and then along Y in the same frame, only on an axis whose distance check
        // is above 1, and snaps the transform onto the target coordinate when a step overshoots
        // it.
        Vector3 test = transform.position;
        if (CheckXDistToWaypoint > 1)
        {
            if (destPoint.WAYPOINT_POSITION.x > transform.position.x)
            {
                MoveOnEvent(1, 0);
                if (transform.position.x >= destPoint.WAYPOINT_POSITION.x)
                {
                    test.x = destPoint.WAYPOINT_POSITION.x;
                    transform.position = test;
                }
            }
            else if (destPoint.WAYPOINT_POSITION.x < transform.position.x)
            {
                MoveOnEvent(-1, 0);
                if (transform.position.x <= destPoint.WAYPOINT_POSITION.x)
                {
                    test.x = destPoint.WAYPOINT_POSITION.x;
                    transform.position = test;
                }
            }
        }

        if (CheckYDistToWaypoint > 1)
        {
            if (destPoint.WAYPOINT_POSITION.y > transform.position.y)
            {
                MoveOnEvent(0, 1);
                if (transform.position.y >= destPoint.WAYPOINT_POSITION.y)
                {
                    test.y = destPoint.WAYPOINT_POSITION.y;
                    transform.position = test;
                    return;
                }
            }
            else if (destPoint.WAYPOINT_POSITION.y < transform.position.y)
            {
                MoveOnEvent(0, -1);
                if (transform.position.y <= destPoint.WAYPOINT_POSITION.y)
                {
                    test.y = destPoint.WAYPOINT_POSITION.y;
                    transform.position = test;
                }
            }
        }
    }

    /// <summary>
    /// Same axis stepping as MoveToWaypoint, but with the bath animation and the shadow hidden.
    /// </summary>
    protected void MoveToWaypointBath()
    {
        Vector3 test = transform.position;
        if (GetShadow.activeSelf)
            SetShadow(false);

        if (CheckXDistToWaypoint > 1)
        {

            if (destPoint.WAYPOINT_POSITION.x > transform.position.x)
            {
                MoveOnEventBath(1, 0);
                if (transform.position.x >= destPoint.WAYPOINT_POSITION.x)
                {
                    test.x = destPoint.WAYPOINT_POSITION.x;
                    transform.position = test;
                }
            }
            else if (destPoint.WAYPOINT_POSITION.x < transform.position.x)
            {
                MoveOnEventBath(-1, 0);
                if (transform.position.x <= destPoint.WAYPOINT_POSITION.x)
                {
                    test.x = destPoint.WAYPOINT_POSITION.x;
                    transform.position = test;
                }
            }
        }
        if (CheckYDistToWaypoint > 1)
        {

            if (destPoint.WAYPOINT_POSITION.y > transform.position.y)
            {
                MoveOnEventBath(0, 1);
                if (transform.position.y >= destPoint.WAYPOINT_POSITION.y)
                {
                    test.y = destPoint.WAYPOINT_POSITION.y;
                    transform.position = test;
                    return;
                }
            }
            else if (destPoint.WAYPOINT_POSITION.y < transform.position.y)
            {
                MoveOnEventBath(0, -1);
                if (transform.position.y <= destPoint.WAYPOINT_POSITION.y)
                {
                    test.y = destPoint.WAYPOINT_POSITION.y;
                    transform.position = test;
                }
            }
        }
    }

    /// <summary>
    /// Sets the player position to waypoint position.
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    private void MoveOnEvent(float _x, float _y)
    {
        // Only exact values of 1 or -1 move an axis, by speedX or speedY times the frame time. Z
        // is derived from the new y plus the body offset divided by ZDiv; if ZDiv were 10, y 40
        // with offset 8 would give z 4.8.
        rayDirection.Set(_x, _y);

        float x = gameObject.transform.localPosition.x,
            y = gameObject.transform.localPosition.y;

        if (_x == 1)
            x = gameObject.transform.localPosition.x + (speedX * Time.deltaTime);
        else if (_x == -1)
            x = gameObject.transform.localPosition.x - (speedX * Time.deltaTime);

        if (_y == 1)
        {
            y = gameObject.transform.localPosition.y + (speedY * Time.deltaTime);
        }
        else if (_y == -1)
            y = gameObject.transform.localPosition.y - (speedY * Time.deltaTime);

        _characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Walk);

        var value_z = (y + OffsetPosition.y) / ZDiv;
        gameObject.transform.localPosition = new Vector3(x, y, value_z);
    }

    private void MoveOnEventBath(float _x, float _y)
    {
        rayDirection.Set(_x, _y);

        float x = gameObject.transform.localPosition.x,
            y = gameObject.transform.localPosition.y;

        if (_x == 1)
            x = gameObject.transform.localPosition.x + (speedX * Time.deltaTime);
        else if (_x == -1)
            x = gameObject.transform.localPosition.x - (speedX * Time.deltaTime);

        if (_y == 1)
        {
            y = gameObject.transform.localPosition.y + (speedY * Time.deltaTime);
        }
        else if (_y == -1)
            y = gameObject.transform.localPosition.y - (speedY * Time.deltaTime);

        _characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.BATH);

        var value_z = (y + OffsetPosition.y) / ZDiv;
        gameObject.transform.localPosition = new Vector3(x, y, value_z);
    }

    /// <summary>
    /// Sets all the diagonal move speed of player in event.
    /// </summary>
    /// <param name="_speed"></param>
    private void SetEventMoveSpeed(float _speed)
    {
        speedX = _speed;
        speedY = _speed;

        if (CheckXDistToWaypoint > CheckYDistToWaypoint)
        {
            speedY = CheckYDistToWaypoint / GetWaypointTravelTime;
        }
        else if (CheckXDistToWaypoint < CheckYDistToWaypoint)
        {
            speedX = CheckXDistToWaypoint / GetWaypointTravelTime;
        }
    }
    #endregion

    #region Localize Waypoint Stuff
    /// <summary>
    /// Walks until the waypoint is reached, then faces the approach direction and idles until
    /// idleDelay has passed.
    /// </summary>
    private void EventIdle()
    {
        if (!waypointReach)
        {
            MoveToWaypoint();
        }
        else
        {
            SetDirection(eventDir);
            _characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);
            timeElapsed += Time.deltaTime;
            if (timeElapsed >= idleDelay)
            {
                OnWaypointReach();
            }
        }
    }

    /// <summary>
    /// On arrival, interacts with the first interactive object found while the timer is still
    /// exactly zero, so the interaction happens once, then waits out idleDelay.
    /// </summary>
    private void EventInteract()
    {
        if (!waypointReach)
        {
            MoveToWaypoint();
        }
        else
        {
            // This local list, obtained from GetInteractiveObject, shadows the field of the same
            // name.
            var interactObjectList = GetInteractiveObject<IInteractiveObject>();
            if (timeElapsed == 0f && interactObjectList.Count > 0)
            {
                interactObjectList[0].Interact(this);
            }
            timeElapsed += Time.deltaTime;
            if (timeElapsed >= idleDelay)
            {
                OnWaypointReach();
            }
        }
    }

    /// <summary>
    /// Bath variant of EventIdle: keeps the bath animation and hidden shadow during the wait;
    /// OnWaypointReach leaves the shadow off for bath waypoints.
    /// </summary>
    private void EventBath()
    {
        if (!waypointReach)
        {
            MoveToWaypointBath();
        }
        else
        {
            SetDirection(eventDir);
            _characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.BATH);
            GetShadow.SetActive(false);
            timeElapsed += Time.deltaTime;
            if (timeElapsed >= idleDelay)
            {
                OnWaypointReach();
            }
        }
    }

    /// <summary>
    /// After walking to the waypoint, a chair given by guid is tried first and ends the step either
    /// way. Otherwise a chair named sitIndex and then every nearby chair in order are tried, and if
    /// none accepts, a circle cast interaction marks the player seated instead. guid must be
    /// non-null because its gameObject is read directly.
    /// </summary>
    private void EventSit(GuidReference guid = null, string sitIndex = "")
    {
        if (!onSeat)
        {
            if (!waypointReach)
            {
                MoveToWaypoint();
                return;
            }
            else
            {
                List<ChairObject> chairList;
                // A chair reference resolves to one object, so success or failure here returns
                // without trying the name search.
                if (guid.gameObject != null)
                {
                    var chair = guid.gameObject.GetComponent<ChairObject>();

                    if (chair == null)
                        return;

                    if (SitEvent(chair))
                        OnWaypointReach();

                    return;
                }

                chairList = GetInteractiveObject<ChairObject>();
                if (chairList.Count > 0)
                {
                    ChairObject find = chairList.Find(x => x.name == sitIndex);

                    if (find != null)
                    {

                        ChairObject tempChair = null;

                        tempChair = find;

                        if (SitEvent(tempChair))
                        {
                            OnWaypointReach();
                            return;
                        }
                        else
                        {
                            tempChair = chairList.Find(x =>
                            {
                                if (x.Character is PlayerCharacter)
                                {
                                    return true;
                                }
                                return false;
                            });

                            if (tempChair == null)
                                tempChair = chairList.Last();
                        }
                    }

                    // Tries every non-null chair in list order; the first chair that SitEvent
                    // accepts completes the waypoint.
                    for (int i = 0; i < chairList.Count; i++)
                    {

                        ChairObject tempChair = null;
                        if (chairList[i] != null)
                        {
                            {
                                tempChair = chairList[i];
                                if (SitEvent(tempChair))
                                {
                                    OnWaypointReach();
                                    return;
                                }
                            }
                            if (i == chairList.Count - 1)
                            {
                                tempChair = chairList.Find(x =>
                                {
                                    if (x.Character is PlayerCharacter)
                                    {
                                        return true;
                                    }
                                    return false;
                                });

                                if (tempChair == null)
                                    tempChair = chairList[i];
                            }
                        }
                    }
                }
            }

            // Reached only when no chair accepted the player; whatever the cast finds is
            // interacted with and counts as being seated.
            CheckInteractiveObject();
            if (InteractWithObject())
            {
                onSeat = true;
                OnWaypointReach();
            }
        }
    }

    /// <summary>
    /// Keeps the player placed on the waypoint and raises sprite alpha from 0 to 1 over 0.5
    /// seconds, with the shadow's alpha rising in proportion up to 0.3019608. Once 0.5 seconds have
    /// passed, the timer resets and the waypoint completes.
    /// </summary>
    private void EventFadeIn()
    {
        if (!waypointReach)
        {
            Vector3 position = new Vector3(destPoint.WAYPOINT_POSITION.x, destPoint.WAYPOINT_POSITION.y, (destPoint.WAYPOINT_POSITION.y + OffsetPosition.y) / 10);
            transform.position = position;
        }
        {
            timeElapsed += Time.deltaTime;
            float alpha = (float)Tweening.Linear(Mathf.Min(timeElapsed, 0.5f), 0, 1, 0.5f);
            if (timeElapsed >= 0.5f)
            {
                timeElapsed = 0f;
                alpha = 1f;
                OnWaypointReach();
            }
            foreach (SpriteRenderer sprite in characterAnimation.GetSprites())
            {
                sprite.color = new Color(1, 1, 1, alpha);
            }

            var tempValue = Mathf.Lerp(0f, 0.3019608f, alpha / 1f);
            this.GetShadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, tempValue);
        }
    }

    /// <summary>
    /// Walks to the waypoint first, keeping the timer at zero so the fade starts on arrival, then
    /// lowers alpha to 0 over 0.5 seconds: at 0.2 seconds alpha is 1 - 0.4 = 0.6 and the shadow's
    /// alpha about 0.181.
    /// </summary>
    private void EventFadeOut()
    {
        if (!waypointReach)
        {
            MoveToWaypoint();
            timeElapsed = 0f;
        }
        else
        {
            timeElapsed += Time.deltaTime;
            Mathf.Min(timeElapsed, 0.5f);
            float alpha = 1f - (Mathf.Min(timeElapsed, 0.5f) / 0.5f);
            if (timeElapsed >= 0.5f)
            {
                timeElapsed = 0f;
                alpha = 0f;
                OnWaypointReach();
            }
            foreach (SpriteRenderer sprite in characterAnimation.GetSprites())
            {
                sprite.color = new Color(1, 1, 1, alpha);
            }
            var tempValue = Mathf.Lerp(0f, 0.3019608f, alpha / 1f);
            this.GetShadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, tempValue);
        }
    }

    /// <summary>
    /// Ends the current waypoint: the shadow returns except after baths, idle plays except for sit
    /// and bath, facing is set, listeners are notified, and eventStateAct goes to NONE so
    /// UPDATE_EVENT waits for the next waypoint.
    /// </summary>
    public void OnWaypointReach()
    {
        if (!_characterShadow.activeSelf && destPoint.WAYPOINT_TYPE != WaypointEnum.WaypointType.BATH)
            SetShadow(true);
        if (destPoint.WAYPOINT_TYPE != WaypointEnum.WaypointType.SIT && destPoint.WAYPOINT_TYPE != WaypointEnum.WaypointType.BATH)
            characterAnimation.ReturnToIdle(GlobalEnum.Direction.Bottom);
        // A WAYPOINT_DIRECTION of 0 keeps the direction computed from the approach in
        // SetEventWaypoint.
        if (destPoint.WAYPOINT_DIRECTION == 0)
        {
            SetDirection(eventDir);
        }
        else
        {
            SetDirection(destPoint.WAYPOINT_DIRECTION);
        }

        playerEvent.OnEventWaypointReach(this, EventArgs.Empty);
        eventStateAct = ChemistEventEnum.EventStateAct.NONE;
    }

    private void SetShadow(bool active)
    {
        _characterShadow.SetActive(active);
    }

    /// <summary>
    /// Set the player character direction to face a position.
    /// </summary>
    public void LookAtTarget(Transform target)
    {
        // Faces along the larger of the horizontal and vertical gaps from the offset point to the
        // target; a tie picks the vertical axis, and a target at the same position leaves the
        // facing unchanged. For example, gaps of 30 in x and 10 in y give Right or Left.
        Vector2 lookAtTarget = target.position;
        Vector2 currentPos = transform.position + (Vector3)OffsetPosition;
        Vector2 lookAtDistance = new Vector2(Mathf.Abs(lookAtTarget.x - currentPos.x), Mathf.Abs(lookAtTarget.y - currentPos.y));

        if (lookAtDistance.x > lookAtDistance.y)
        {
            if (lookAtTarget.x > currentPos.x)
                SetDirection(GlobalEnum.Direction.Right);
            else if (lookAtTarget.x < currentPos.x)
                SetDirection(GlobalEnum.Direction.Left);
        }
        else
        {
            if (lookAtTarget.y > currentPos.y)
                SetDirection(GlobalEnum.Direction.Top);
            else if (lookAtTarget.y < currentPos.y)
                SetDirection(GlobalEnum.Direction.Bottom);
        }
    }

    #endregion

    #region Localize Action Clip
    public void PlayActionClip(GlobalEnum.TypeAnimation _animation, GlobalEnum.Direction _direction)
    {
        SetDirection(_direction);
        _characterAnimation.PlayAnimation(_animation);
    }

    /// <summary>
    /// Emoticons are spawned on this transform at headPosition plus the given offset.
    /// </summary>
    public void PlayEmoticonClip(GlobalEnum.EmoticonIDEnum emoticonID, Vector3 offset)
    {
        BattleController.Instance.emoticonPoolingController.Spawn(emoticonID, transform, (Vector3)headPosition + offset);
    }
    #endregion

    #region Localize Story Related
    public void StoryProgress(string timelineID, bool retrace = false)
    {
    }

    #endregion

    /// <summary>
    /// Function for Input System Animator Property.
    /// </summary>
    public void Reset()
    {
        // Clears the action flags and IsHitted, and turns the collider that MC_HIT made a trigger
        // back into a solid body.
        isRelease = false;
        isHoldButton = false;
        isUseSkill = false;
        IsHitted = false;
        circleCollider.isTrigger = false;
    }

    /// <summary>
    /// Undoes event fades: every sprite returns to full opacity and the shadow to
    /// StaticParameter.SHADOW_COLOR.
    /// </summary>
    public void ResetAlpha()
    {
        foreach (SpriteRenderer sprite in characterAnimation.GetSprites())
        {
            sprite.color = new Color(1, 1, 1, 1);
        }

        this.GetShadow.GetComponent<SpriteRenderer>().color = StaticParameter.SHADOW_COLOR;
    }

    public bool pressAnyButton
    {
        get
        {
            // WasPressed is true only on the frame a button goes down, so holding a button does
            // not keep this true.
            return controller.SILANG.WasPressed || controller.BULAT.WasPressed || controller.SEGITIGA.WasPressed
                || controller.PETAK.WasPressed || controller.ESC_BUTTON.WasPressed || controller.ENTER_BUTTON.WasPressed
                || controller.CONFIRM_BUTTON.WasPressed || controller.CANCEL_BUTTON.WasPressed || controller.OnAnyButtonPressed();
        }
    }

    public bool IsColliderEnable { get { return circleCollider.enabled; } }

    public CharacterInteractiblePool GetInteractList { get { return _characterInteract; } }
}
