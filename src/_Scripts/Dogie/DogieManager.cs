/*
 * Singleton MonoBehaviour that coordinates the companion dog, driven by outside calls to UPDATE
 * and FIXED_UPDATE. Start gathers the DogieAI, DogieStateController, hunger and animation parts,
 * initialises them, and subscribes to day-start, enemy trigger/release and AI reach events. Each
 * UPDATE ticks hunger and the state machine, times out sit interactions, turns the dog toward its
 * next destination, and rebuilds wander points around the main character when it has moved. Pet
 * and feed requests path the AI to a spot beside the player. The reach callbacks play animations,
 * grant FP or food, and then invoke InteractComplete after a delay, which fires OnInteractComplete
 * and re-enables the interaction UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using Pathfinding;
using Cynobex.SpritedowAnimator;
using RotaryHeart.Lib.SerializableDictionary;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Seeker))]
public class DogieManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so Instance is null before Start has run and after
    /// destruction.
    /// </summary>
    private static DogieManager instance;
    public static DogieManager Instance { get { return instance; } }
    public List<Vector2> SavePoints = new List<Vector2>();
    /// <summary>
    /// Rebuilt by DefineWanderPoints on frames when the main character moved; after a rebuild it
    /// holds at least one point.
    /// </summary>
    public List<Vector2> WanderPoints = new List<Vector2>();
    public NPCIndoorDestPointDict NPCIndoorDestDict;
    private DogieStateController stateController;
    public DogieHungry dogieHungry;
    public DogiePet dogiePet;
    public DogieEmot dogieEmot;
    private GlobalEnum.Direction interactDirection;
    private ItemData itemDataFeed;

    [Serializable]
    public class NPCIndoorDestPointDict : SerializableDictionaryBase<GlobalEnum.FieldID, GameObject> { }
    private List<int> OffsetIndexes = new();
    private readonly List<GlobalEnum.Direction> DogieDirections = new()
    {
        GlobalEnum.Direction.Top, GlobalEnum.Direction.Right, GlobalEnum.Direction.Bottom, GlobalEnum.Direction.Left,
    };
    public CharacterAnimationDoggy characterAnimation;
    [HideInInspector] public GlobalEnum.TypeAnimation stayAnimation;
    [HideInInspector] public GlobalEnum.Direction stayDirection;
    public DogieAI dogieAI;
    [HideInInspector] public PlayerCharacter mainCharacter;
    [HideInInspector] public GameObject NPCTarget;
    [HideInInspector] public List<Enemy> attackedEnemy;
    public GameObject horizontalShadow;
    public GameObject verticalShadow;
    public CircleCollider2D dogieCollider;
    [HideInInspector] public Vector2 MCcurrentPos = new Vector2();
    [HideInInspector] public Vector2 MCLastPos = new Vector2();
    [HideInInspector] public Vector2 nextDogieDestination = new Vector2();
    public GameObject interactDog;
    public bool MCisAttacking = false;
    public bool isGrooming = false;
    public bool isFromInteraction = false;
    public bool isFromSavePoint = false;
    public bool isFromWander = false;
    public bool isFromIdle = false;
    public bool isChasing;
    public bool isCharacterDeath = false;
    public bool findingNPC = false;
    public bool overrideDirection = false;
    public bool isGoingToSavePoint = false;
    public bool isStay = false;
    public bool inInteractionMenu = false;
    public bool isDigging = false;
    public bool isHide = false;
    public bool forceHideByEvent = false;
    public bool isSitInteract = false;
    public bool isQueueSit = false;
    public bool petToday = false;
    public bool feedToday = false;
    public bool isPetToday { get { return petToday; } }
    public bool isFeedToday { get { return feedToday; } }
    [HideInInspector] public bool isPet = false;
    [HideInInspector] public bool isFeed = false;
    [HideInInspector] public bool isFeeding = false;
    /// <summary>
    /// Seconds left in a sit interaction; WHISTLE sets it to 5 and UPDATE counts it down.
    /// </summary>
    private float sitInteractDelay = 0;
    [HideInInspector] public float stayDuration = 0; // jika dogie secara dari event dialog/minigame
    private DogInteractionUI dogUI;
    public DogInteractionUI DogUI { get { return dogUI; } }
    /// <summary>
    /// Local offset 55 units above the dog where emoticons are spawned.
    /// </summary>
    private Vector3 emoticonPosition = new Vector3(0, 55, 0);
    public Vector3 EmotPosition { get { return emoticonPosition; } }
    private Vector2 _dogieDirection = new Vector2();
    private GlobalEnum.Direction previousDir = GlobalEnum.Direction.Bottom;
    private float timer = 0;
    /// <summary>
    /// Paired timers cycled in UPDATE while the main character is attacking and enemies are
    /// tracked: the first runs to just over 1 second, the second then runs to 1, and both reset.
    /// </summary>
    private float delayEnemyChecking = 0, delayEnemyChecking2 = 0;
    /// <summary>
    /// Built in Awake to select every layer except the listed ones; used by the wander circle
    /// casts.
    /// </summary>
    protected int rayLayerMask;
    private RaycastHit2D hit;
    public System.Action OnInteractComplete;
    public Vector3 POSITION { get => transform.position; set => transform.position = value; }
    public GlobalEnum.Direction InteractDirection { get { return interactDirection; } }
    public DogieStateController StateController { get { return stateController; } }
    [HideInInspector] public NPC targetNpc;
    [SerializeField] private DogTrackingIcon dogTrackingIcon;
    public DogTrackingIcon GetDogTrackingIcon { get { return dogTrackingIcon; } }
    /// <summary>
    /// Keeps PetFP from adding pet FP more than once between day starts; OnDayStart clears it.
    /// </summary>
    private bool isAddedFP = false;
    private readonly string PET = "PET";
    private readonly string FEED = "FEED";
    [SerializeField] private SpriteAnimator sweatAnim;
    /// <summary>
    /// Holds string keys; SweatActived adds FEED only when absent, so it appears at most once
    /// through that path.
    /// </summary>
    private List<string> sweatTriggerList = new List<string>();

    private void Awake()
    {
        //subscribe to evnet when new day
        TimeManager.OnDayStart += Refresh;
        CharacterAnimationDoggy.OnCompleteAnimation += FinishedAnimation;

        // NameToLayer turns each layer name into its index, which the mask below shifts into a
        // bit.
        int _layerMainCharacter  = LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER);
        int _layerHeightModifier = LayerMask.NameToLayer(StaticText.LAYER_HEIGHT_MODIFIER);
        int _layerHelper = LayerMask.NameToLayer(StaticText.LAYER_HELPER);
        int _layerHelperTarget = LayerMask.NameToLayer(StaticText.LAYER_HELPER_TARGET);
        int _layerEnemyAttack = LayerMask.NameToLayer(StaticText.LAYER_ENEMY_ATTACK);
        int _layerProjectile = LayerMask.NameToLayer(StaticText.LAYER_PROJECTILE);
        int _layerExplosion = LayerMask.NameToLayer(StaticText.LAYER_EXPLOSION);
        int _layerArea = LayerMask.NameToLayer(StaticText.LAYER_AREA);
        int _layerPortal = LayerMask.NameToLayer(StaticText.LAYER_PORTAL);

        // Sets one bit per excluded layer and inverts the result, so casts with this mask ignore
        // those layers and can hit all the others.
        rayLayerMask = ~(1 << _layerMainCharacter | 1 << _layerHeightModifier | 1 << _layerHelper | 1 << _layerHelperTarget | 1 << _layerEnemyAttack | 1 << _layerProjectile | 1 << _layerExplosion | 1 << _layerArea | 1 << _layerPortal);
        dogTrackingIcon.active = false;
    }

    /// <summary>
    /// Clears the daily pet and feed flags at each day start. OnDayStart, subscribed separately,
    /// handles hunger and FP.
    /// </summary>
    private void Refresh(object s, System.EventArgs e)
    {
        petToday = false;
        feedToday = false;
    }
    /// <summary>
    /// Static events hold their handlers, so without these removals they would keep calling into a
    /// destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        TimeManager.OnDayStart -= Refresh;
        TimeManager.OnDayStart -= OnDayStart;
        CharacterAnimationDoggy.OnCompleteAnimation -= FinishedAnimation;
        dogieAI.OnGroomReach -= OnReachGroom;
        dogieAI.OnFeedReach -= OnReachFeed;
        instance = null;
    }

    private void Start()
    {
        // Assigned here rather than in Awake, so objects that read Instance earlier get null.
        instance = this;
        sweatTriggerList = new List<string>();
        emoticonPosition = new Vector3(0, 55, 0);
        dogieAI = GetComponent<DogieAI>();
        stateController = GetComponent<DogieStateController>();
        dogUI = UIManager.DOG_INTERACTION_UI;
        mainCharacter = PlayerCharacter.Instance;
        characterAnimation.INIT(null);
        // The state controller receives this manager before hunger receives the controller, which
        // fixes the order of these INIT calls.
        stateController.INIT(this);
        dogieHungry.INIT(stateController);
        // Enemy pool events keep attackedEnemy and MCisAttacking in step with the enemies
        // targeting the main character.
        BattleController.Instance.enemyPoolingController.TriggerEnemy += TriggerEnemy;
        BattleController.Instance.enemyPoolingController.ReleaseEnemy += ReleaseEnemy;
        dogieAI.OnGroomReach += OnReachGroom;
        dogieAI.OnFeedReach += OnReachFeed;
        TimeManager.OnDayStart += OnDayStart;
        // Restarts the state controller after every subscription is in place.
        RESET_DOGIE_CONTROLLER();
    }

    /// <summary>
    /// Resets hunger, allows pet FP again, refreshes the FP bar and hides the tracking icon for the
    /// new day.
    /// </summary>
    void OnDayStart(object sender, EventArgs e)
    {
        dogieHungry.SET();
        isAddedFP = false;
        dogUI.fpLevelInfo.REFRESH(PlayerData.GET_DOGIE_FP_POINT_PERCENT);
        dogTrackingIcon.active = false;
    }

    private void TriggerEnemy(Enemy selectedEnemy) //ada musuh yg ditriger untuk di atk sm masinis
    {
        // Adds with no duplicate check, so a repeated trigger lists the same enemy twice.
        attackedEnemy.Add(selectedEnemy);
        MCisAttacking = true;
    }

    private void ReleaseEnemy(Enemy selectedEnemy) //musuh udh ga mau ngejar masinis
    {
        // MCisAttacking becomes false on any release, even while attackedEnemy still holds other
        // enemies.
        attackedEnemy.Remove(selectedEnemy);
        MCisAttacking = false;
    }

    public void UPDATE() //logic per update dogie
    {
        // Hunger and the state machine update first, so the facing, animation and wander logic
        // below see this frame's state.
        dogieHungry.UPDATE();
        stateController.UPDATE();

        if (isSitInteract)
        {
            // The countdown runs only while a sit interaction is active. After WHISTLE's 5 seconds
            // it ends the interaction and disables the collider.
            sitInteractDelay -= Time.deltaTime;
            if (sitInteractDelay <= 0)
            {
                isSitInteract = false;
                dogieCollider.enabled = false;
            }
        }
        CheckIfMCisMoving();
        // Facing follows nextDogieDestination unless another path has set overrideDirection or the
        // dog is chasing.
        if (!overrideDirection && !isChasing)
            SetDogieDirection();

        MCcurrentPos = ((Component)mainCharacter).transform.transform.position;
        // Animation only advances once the sprite dictionary has been loaded.
        if (ChemistTextureAtlasManager.spriteDict != null)
        {
            characterAnimation.UPDATE();
        }
        // True only when the main character's position differs from MCLastPos, which was stored at
        // the end of the previous UPDATE.
        if (CheckIfMCisMoving())
        {
            DefineWanderPoints();
        }

        if (!isGoingToSavePoint && MCisAttacking && attackedEnemy.Count > 0)
        {
            if (delayEnemyChecking <= 1)
                delayEnemyChecking += Time.deltaTime;
            else
            {
                if (delayEnemyChecking2 >= 1)
                {
                    delayEnemyChecking = 0;
                    delayEnemyChecking2 = 0;
                }
                else
                {
                    delayEnemyChecking2 += Time.deltaTime;
                }
            }
        }
        // Stored last so that the next frame's movement check compares against this frame's
        // position.
        MCLastPos = MCcurrentPos;
    }

    public void FIXED_UPDATE()
    {
        // Physics-rate pathing step, forwarded to DogieAI and also driven by an outside caller.
        dogieAI.FIXED_UPDATE();
    }
    public void HIDE_DOGIE(Vector3 dogieWaitingPoint = new Vector3())
    {
        // Parks the dog at the world origin and marks it hidden.
        POSITION = Vector3.zero;
        isHide = true;
    }

    public void EVENT_HIDE_DOGIE()
    {
        HIDE_DOGIE();
        // While this flag is set, SHOW_DOGIE returns early; nothing in this class sets it back to
        // false.
        forceHideByEvent = true;
    }

    public void SHOW_DOGIE(Vector3 _dogiePosition)
    {
        if (forceHideByEvent) return;
        // Setting the destination to the dog's own position makes the direction vector zero while
        // the dog stays there. SetDogieDirection then resolves that to Bottom, since 0 >= 0 and 0
        // <= 0.
        nextDogieDestination = _dogiePosition;
        POSITION = _dogiePosition;
        isHide = false;
    }

    public void DOGIE_STAY(GlobalEnum.TypeAnimation _dogieAnimation, GlobalEnum.Direction _dogieDirection, Vector3 _dogiePosition)
    {
        SHOW_DOGIE(_dogiePosition);
        // Restarts the state controller so the stay begins from a fresh enable.
        RESET_DOGIE_CONTROLLER();
        stayAnimation = _dogieAnimation;
        stayDirection = _dogieDirection;
        // Sets the position again because SHOW_DOGIE returns early under forceHideByEvent and
        // would otherwise leave the dog where it was.
        POSITION = _dogiePosition;
        dogTrackingIcon.active = false;
        isStay = true;
    }

    public void DOGIE_STOP_STAY()
    {
        isStay = false;
    }

    public GameObject GetMC()
    {
        return mainCharacter.gameObject;
    }

    public void CheckMCBattle()
    {
        // Flips the flag rather than setting it, so two calls restore the original value.
        MCisAttacking = !MCisAttacking;
    }

    public void CHARACTER_DEATH()
    {
        // The sad emoticon spawns only on the first death call; nothing in this class clears
        // isCharacterDeath.
        if (!isCharacterDeath)
        {
            isCharacterDeath = true;
            BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.SAD, transform, emoticonPosition, 1, false);
        }
    }

    #region DOGIE CONTROLLER
    /// <summary>
    /// n digunakan untuk memeriksa id npc yg mendapat emot dog sick
    /// </summary>
    /// <param name="_npcID">ID NPC yg akan di track</param>
    /// <param name="_sick">jika npc stressed, true</param>
    /// <param name="_away">true, jika npc blm ditemukan, muncul ?</param>
    public void DECIDE_NPC_TO_TRACK(NPCEnum.NpcID _npcID, bool _sick, bool _away)
    {
        // NONE hides the icon. Any other ID passes the sick and away flags through to the icon.
        if (_npcID == NPCEnum.NpcID.NONE)
        {
            dogTrackingIcon.active = false;
            return;
        }
        dogTrackingIcon.Set(_npcID, _sick, _away);
    }

    public void CHANGE_NPC_TARGET(NPCEnum.NpcID _npcID)
    {
        // Sets the target and shows the icon with neither flag, but unlike FIND_NPC it does not
        // start a search.
        NPC npc = NPCManager.GET_NPC(_npcID);
        NPCTarget = npc.gameObject;
        targetNpc = npc;
        dogTrackingIcon.Set(_npcID, false, false);
    }

    public void FIND_NPC(NPC _npc)
    {
        // A hungry dog refuses with a disagree emoticon and no target is set.
        if (stateController.STATE == DOGIE_ENUM.DOGIE_STATE.HUNGRY)
        {
            BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.NOD_DISAGREE, transform, emoticonPosition, 1, false);
            dogTrackingIcon.active = false;
            return;
        }

        // For DAN or DEV, the target swaps to whichever is on the map. If Dan is off the map, Dev
        // is chosen even when Dev is also away; if Dan is on and Dev is off, Dan is chosen; if
        // both are on, the original target stays.
        if (_npc.GetNpcID == NPCEnum.NpcID.DAN || _npc.GetNpcID == NPCEnum.NpcID.DEV)
        {
            Dan dan = (Dan)NPCManager.GET_NPC(NPCEnum.NpcID.DAN);
            Dev dev = (Dev)NPCManager.GET_NPC(NPCEnum.NpcID.DEV);
            if (!dan.IsOnMap)
            {
                _npc = dev;
            }
            else if (!dev.IsOnMap)
            {
                _npc = dan;
            }
        }
        NPCTarget = _npc.gameObject;
        targetNpc = _npc;
        // Ends any sit interaction so UPDATE's countdown does not disable the collider later.
        isSitInteract = false;
        sitInteractDelay = 0;
        dogieCollider.enabled = false;
        // findingNPC turns on 0.1 seconds later through DelayToFindNPC.
        StartCoroutine(DelayToFindNPC());
    }

    public void CANCEL_FIND_NPC()
    {
        // Clears only the target and icon. findingNPC stays as it is until RESET_EVENT.
        NPCTarget = null;
        targetNpc = null;
        dogTrackingIcon.active = false;
    }

    public void REJECT_TO_FIND_NPC()
    {
        // Faces interactDirection from the last GetNextDirection call, picks a sniff animation by
        // state, and completes once that animation's duration has passed.
        BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.DOG_HUNGRY, transform, Instance.EmotPosition, 1, false);
        characterAnimation.SetDirection(InteractDirection);
        characterAnimation.PlayAnimation(stateController.STATE == DOGIE_ENUM.DOGIE_STATE.NORMAL ? GlobalEnum.TypeAnimation.Dogie_Walk_Sniff : GlobalEnum.TypeAnimation.Dogie_HW_SniffLeftHungry);
        Invoke("InteractComplete", characterAnimation.CurrentDuration);
    }

    public void PET_DOGIE()
    {
        // Pet requests are ignored while grooming. Otherwise the AI paths beside the player at
        // speed 120, and OnReachGroom continues when it arrives.
        if (!isGrooming)
        {
            dogiePet.PET();
            isFromInteraction = true;
            isPet = true;
            petToday = true;
            dogieAI.UpdateDogiePathOnce(GetNextDirection());
            if (stateController.STATE == DOGIE_ENUM.DOGIE_STATE.NORMAL)
            {
                characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Dogie_Walk);
            }
            else
            {
                characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Dogie_WalkHungry);
            }
            dogieAI.speed = 120;
        }
    }

    public void OnReachGroom()
    {
        // The player turns opposite to interactDirection and the dog faces interactDirection, so
        // the two face each other.
        PlayerCharacter.Instance.SetDirection(FungsiJagat.GetReverseDirection(interactDirection));
        PlayerCharacter.Instance.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Grooming);
        characterAnimation.SetDirection(interactDirection);
        if (stateController.STATE == DOGIE_ENUM.DOGIE_STATE.NORMAL)
        {
            characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Dogie_SitIdle);
        }
        else
        {
            characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Dogie_CryIdle);
        }
        isFromInteraction = false;
        isPet = false;
        // PetFP runs after 1.2 seconds and schedules InteractComplete 1.2 seconds after that, 2.4
        // seconds in total.
        Invoke("PetFP", 1.2f);
    }
    public void FEED_DOGIE(ItemData _itemDataFeed)
    {
        // Removes FEED from the sweat list without a presence check; the stored item is consumed
        // in OnReachFeed.
        sweatTriggerList.Remove(FEED);
        CheckSweat();
        itemDataFeed = _itemDataFeed;
        isFromInteraction = true;
        isFeed = true;
        feedToday = true;
        dogieAI.UpdateDogiePathOnce(GetNextDirection());
        characterAnimation.PlayAnimation(stateController.STATE == DOGIE_ENUM.DOGIE_STATE.NORMAL ? GlobalEnum.TypeAnimation.Dogie_WalkFood : GlobalEnum.TypeAnimation.Dogie_HW_WalkFood);
        dogieAI.speed = 120;
    }

    public void REJECT_TO_EAT()
    {
        // A null item sends OnReachFeed into its rejection branch; feedToday is left unchanged.
        itemDataFeed = null;
        isFromInteraction = true;
        isFeed = true;
        dogieAI.UpdateDogiePathOnce(GetNextDirection());
        characterAnimation.PlayAnimation(stateController.STATE == DOGIE_ENUM.DOGIE_STATE.NORMAL ? GlobalEnum.TypeAnimation.Dogie_WalkFood : GlobalEnum.TypeAnimation.Dogie_HW_WalkFood);
        dogieAI.speed = 120;
    }

    Vector3 GetNextDirection()
    {
        // interactDirection is stored here and later read by the reach callbacks and
        // REJECT_TO_FIND_NPC.
        interactDirection = PlayerCharacter.Instance.RaycastCharacter.GET_POSSIBLE_DIRECTION_WITH_DISTANCE(40f);
        float x = 0, y = 0;
        
        // Puts the dog on the side the direction points from. Player at (100,200) with Right gives
        // (70,181); a direction matching no case leaves the offset at zero and targets the
        // player's own position.
        switch (interactDirection)
        {
            case GlobalEnum.Direction.Top:
                y = -25f;
                break;
            case GlobalEnum.Direction.Bottom:
                y = 25f;
                break;
            case GlobalEnum.Direction.Right:
                x = -30f;
                y = -19f;
                break;
            case GlobalEnum.Direction.Left:
                x = 30f;
                y = -19f;
                break;
        }

        return mainCharacter.POSITION + new Vector3(x, y, 0);
    }

    public void OnReachFeed()
    {
        // isFeeding stays true until InteractComplete clears it.
        isFeeding = true;
        PlayerCharacter.Instance.SetDirection(FungsiJagat.GetReverseDirection(interactDirection));
        if (itemDataFeed != null)
        {
            // The player's ACTION4 animation plays only when GIVE_FOOD reports true.
            if (dogieHungry.GIVE_FOOD(itemDataFeed))
            {
                PlayerCharacter.Instance.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION4);
            }
        }
        else
        {
            dogieHungry.REJECT_TO_EAT();
        }
        isFromInteraction = false;
        isFeed = false;
        // Completion waits for the hunger animation duration on both branches.
        Invoke("InteractComplete", dogieHungry.GET_ANIMATION_DURATION);
    }
    #endregion

    public void SweatActived(bool isActive)
    {
        // Changes the FEED key only when its presence actually changes, so CheckSweat runs once
        // per real toggle.
        if (!isActive)
        {
            if (sweatTriggerList.Contains(FEED))
            {
                sweatTriggerList.Remove(FEED);
                CheckSweat();
            }
        }
        else
        {
            if (!sweatTriggerList.Contains(FEED))
            {
                sweatTriggerList.Add(FEED);
                CheckSweat();
            }
        }
    }

    private void CheckSweat()
    {
    }

    public void LookAtPlayer()
    {
        // playerPosition holds this dog's position and dogPosition the player's. Dog at (10,0) and
        // player at (0,3) gives an x gap of 10 over a y gap of 3, so the dog faces Left, toward
        // the player, with the horizontal shadow shown.
        Vector2 playerPosition = (Vector2)transform.position;
        Vector2 dogPosition = (Vector2)World.GET_PLAYER.POSITION;
        float distanceOnXAxis = Mathf.Abs(playerPosition.x - dogPosition.x);
        float distanceOnYAxis = Mathf.Abs(playerPosition.y - dogPosition.y);
        GlobalEnum.Direction _locationOfDog = GlobalEnum.Direction.None;
        // Equal gaps fall to the vertical branch, and identical positions leave the direction as
        // None.
        if (distanceOnXAxis > distanceOnYAxis)
        {
            if (playerPosition.x > dogPosition.x)
            {
                _locationOfDog = GlobalEnum.Direction.Left;
                horizontalShadow.SetActive(true);
                verticalShadow.SetActive(false);
            }
            else if (playerPosition.x < dogPosition.x)
            {
                _locationOfDog = GlobalEnum.Direction.Right;
                horizontalShadow.SetActive(true);
                verticalShadow.SetActive(false);
            }
        }
        else
        {
            if (playerPosition.y > dogPosition.y)
            {
                _locationOfDog = GlobalEnum.Direction.Bottom;
                horizontalShadow.SetActive(false);
                verticalShadow.SetActive(true);
            }
            else if (playerPosition.y < dogPosition.y)
            {
                _locationOfDog = GlobalEnum.Direction.Top;
                horizontalShadow.SetActive(false);
                verticalShadow.SetActive(true);
            }
        }

        characterAnimation.SetDirection(_locationOfDog);
        previousDir = _locationOfDog;
    }

    void PetFP()
    {
        // FP is granted at most once per day, but completion is scheduled on every call.
        if (!isAddedFP)
        {
            isAddedFP = true;
            PlayerData.ADD_DOGIE_FP_POINT(PlayerData.DOGIE_SETTING.PET_FP_POINT);
            dogUI.fpLevelInfo.Set(PlayerData.GET_DOGIE_FP_POINT_PERCENT);
            BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.HEARTS_B, transform, emoticonPosition, 1, false);
        }
        // Invoke finds methods by name, so renaming InteractComplete or PetFP silently breaks
        // these delayed calls.
        Invoke("InteractComplete", 1.2f);
    }
    public void InteractComplete()
    {
        // Runs subscribers first, then re-enables the dog UI and ends the feeding flag.
        OnInteractComplete?.Invoke();
        UIManager.DOG_INTERACTION_UI.EnableControl();
        isFeeding = false;
    }

    public void RESET_DOGIE_CONTROLLER()
    {
        // Two toggles leave enabled unchanged but run the controller's OnDisable and OnEnable, or
        // the reverse if it started disabled.
        stateController.enabled = !stateController.enabled;
        stateController.enabled = !stateController.enabled;
    }

    IEnumerator DelayToFindNPC()
    {
        yield return new WaitForSeconds(.1f);
        findingNPC = true;
    }

    public void WHISTLE()
    {
        // Whistling during an active sit interaction turns the dog toward the player. Each whistle
        // restarts the 5-second window.
        if (isSitInteract)
        {
            LookAtPlayer();
        }
        isSitInteract = true;
        sitInteractDelay = 5f;
    }
    #region INTERACTION
    public void ENTER_INTERACTION()
    {
        inInteractionMenu = true;
    }

    public void EXIT_INTERACTION()
    {
        inInteractionMenu = false;
    }
    #endregion
    public bool CheckIfMCisMoving()
    {
        // Also refreshes MCcurrentPos. Unity's Vector2 equality tolerates tiny differences, so
        // very small moves count as standing still.
        MCcurrentPos = mainCharacter.POSITION;
        if (MCcurrentPos != MCLastPos)
        {
            return true;
        }
        return false;
    }

    public void DefineWanderPoints()
    {
        WanderPoints.Clear();
        OffsetIndexes.Clear();
        UnityEngine.Random.Range(2, 5);
        // With circle casting off, the only wander point is 90 units above the main character.
        if (!OptimizationManager.CIRCLE_CAST_DOGIE)
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(0, 90, 0));
            return;
        }
        
        // Eight casts start 40 units above the main character, each with radius 15 and reach 90.
        // Each clear direction adds a point offset from the character itself; with the character
        // at (100,100) and only right and left clear, the points are (150,140) and (50,140).
        hit = Physics2D.CircleCast(((Component)mainCharacter).transform.transform.position + new Vector3(0, 40, 0), 15f, new Vector3(0, 1, 0), 90f, rayLayerMask);
        if (hit.collider == null || (hit.collider != null && hit.distance > 90f))
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(0, 90, 0));
        }

        hit = Physics2D.CircleCast(((Component)mainCharacter).transform.transform.position + new Vector3(0, 40, 0), 15f, new Vector3(1, 1, 0), 90f, rayLayerMask);
        if (hit.collider == null || (hit.collider != null && hit.distance > 90f))
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(50, 90, 0));
        }

        hit = Physics2D.CircleCast(((Component)mainCharacter).transform.transform.position + new Vector3(0, 40, 0), 15f, new Vector3(1, 0, 0), 90f, rayLayerMask);
        if (hit.collider == null || (hit.collider != null && hit.distance > 90f))
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(50, 40, 0));
        }

        hit = Physics2D.CircleCast(((Component)mainCharacter).transform.transform.position + new Vector3(0, 40, 0), 15f, new Vector3(1, -1, 0), 90f, rayLayerMask);
        if (hit.collider == null || (hit.collider != null && hit.distance > 90f))
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(50, -10, 0));
        }

        hit = Physics2D.CircleCast(((Component)mainCharacter).transform.transform.position + new Vector3(0, 40, 0), 15f, new Vector3(0, -1, 0), 90f, rayLayerMask);
        if (hit.collider == null || (hit.collider != null && hit.distance > 90f))
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(0, -10, 0));
        }

        hit = Physics2D.CircleCast(((Component)mainCharacter).transform.transform.position + new Vector3(0, 40, 0), 15f, new Vector3(-1, -1, 0), 90f, rayLayerMask);
        if (hit.collider == null || (hit.collider != null && hit.distance > 90f))
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(-50, -10, 0));
        }

        hit = Physics2D.CircleCast(((Component)mainCharacter).transform.transform.position + new Vector3(0, 40, 0), 15f, new Vector3(-1, 0, 0), 90f, rayLayerMask);
        if (hit.collider == null || (hit.collider != null && hit.distance > 90f))
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(-50, 40, 0));
        }
        hit = Physics2D.CircleCast(((Component)mainCharacter).transform.transform.position + new Vector3(0, 40, 0), 15f, new Vector3(-1, 1, 0), 90f, rayLayerMask);
        if (hit.collider == null || (hit.collider != null && hit.distance > 90f))
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(-50, 90, 0));
        }

        // If all eight directions are blocked, one fallback point 20 units above the character is
        // used.
        if (WanderPoints.Count < 1)
        {
            WanderPoints.Add(((Component)mainCharacter).transform.position + new Vector3(0, 20, 0));
        }
    }

    private static List<Vector2> QuickSort(List<Vector2> list, Vector2 _enemyPosition)
    {
        // Sorts by ascending distance to _enemyPosition. It also removes pivots from the lists
        // passed in, so the caller's list changes.
        if (list.Count <= 1)
        {
            return list;
        }
        int pivotIndex = list.Count / 2;
        float pivotDist = Vector2.Distance(list[pivotIndex], _enemyPosition);
        Vector2 pivotValue = list[pivotIndex];
        list.RemoveAt(pivotIndex);
        List<Vector2> belowList = new List<Vector2>();
        List<Vector2> aboveList = new List<Vector2>();
        foreach (Vector2 element in list)
        {
            // Ties go to aboveList. Distances 5, 2 and 8 take 2 as the first pivot, then 8, and
            // give the order 2, 5, 8.
            if (Vector2.Distance(element, _enemyPosition) < pivotDist)
            {
                belowList.Add(element);
            }
            else
            {
                aboveList.Add(element);
            }
        }
        List<Vector2> sortedList = QuickSort(belowList, _enemyPosition);
        sortedList.Add(pivotValue);
        sortedList.AddRange(QuickSort(aboveList, _enemyPosition));
        return sortedList;
    }

    public void FinishedAnimation()
    {

    }
    public void SetDogieDirection()
    {
        var currentPosition = new Vector2(transform.position.x, transform.position.y);

        _dogieDirection = (nextDogieDestination - currentPosition).normalized;
        var _locationOfDog = previousDir;
        // Vertical wins ties. A step toward (3,-3) has equal components and faces Bottom, and a
        // zero vector also faces Bottom.
        if (Mathf.Abs(_dogieDirection.y) >= Mathf.Abs(_dogieDirection.x))
        {
            if (_dogieDirection.y <= 0)
            {
                _locationOfDog = GlobalEnum.Direction.Bottom;
                horizontalShadow.SetActive(false);
                verticalShadow.SetActive(true);
            }
            else
            {
                _locationOfDog = GlobalEnum.Direction.Top;
                horizontalShadow.SetActive(false);
                verticalShadow.SetActive(true);
            }
        }
        else
        {
            if (_dogieDirection.x >= 0)
            {
                _locationOfDog = GlobalEnum.Direction.Right;
                horizontalShadow.SetActive(true);
                verticalShadow.SetActive(false);
            }
            else
            {
                _locationOfDog = GlobalEnum.Direction.Left;
                horizontalShadow.SetActive(true);
                verticalShadow.SetActive(false);
            }
        }

        characterAnimation.SetDirection(_locationOfDog);
        previousDir = _locationOfDog;
    }

    public void EnterNewArea(Vector2 _pos)
    {
        // The AI is reset before SHOW_DOGIE, which skips the move while forceHideByEvent is set.
        dogieAI.Reset(_pos);
        SHOW_DOGIE(_pos);
    }

    public void RESET_EVENT()
    {
        // Clears the flag that DelayToFindNPC sets.
        findingNPC = false;
    }
}
