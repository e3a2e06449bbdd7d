/*
 * Plays one scripted event from a ChemistEventSO. It copies the asset's actors, props, parallel
 * step groups, triggers and step sequence into per-run lists, sets up the scene, and then runs the
 * sequence one step at a time. START_EVENT switches input to event mode and loads the data. It
 * then sets up the scene either at once or inside a fade-in callback, which goes through
 * EventPreparation and EventStart before Play. Each step is built by EventStep.InitStep and
 * started with DoAction, and the next step begins when the DelayActionTime timer expires in
 * ChemistEventUpdate or when the DelayNextAction coroutine finishes. When the steps run out or a
 * skip completes, EndEvent undoes the setup, raises the static end, quest and progress events, and
 * then resumes play, hands over to CompleteData, or takes the cheat path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public class ChemistEventPlayer : MonoBehaviour, IControllable
{
    /// <summary>
    /// Awake sets this on the first player and destroys any later duplicate; OnDestroy clears it
    /// only when the destroyed component is the stored one.
    /// </summary>
    private static ChemistEventPlayer instance;

    public static ChemistEventPlayer Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// SetInitialScript clears this and refills it with the skip action of each SCRIPT step, so it
    /// only holds the current event's script objects; Skip invokes it.
    /// </summary>
    public static event Action eventSkipHandler;

    /// <summary>
    /// SetInitialScript also clears and refills this with each SCRIPT step's end action; EndEvent
    /// invokes it for normal, skipped and cheat runs alike.
    /// </summary>
    public static event Action eventEndHandler;

    /// <summary>
    /// Raised by EndEvent with the finished event's ID, only on non-cheat runs; it is never cleared
    /// here, so subscribers stay across events.
    /// </summary>
    public static event Action<ChemistEventEnum.ChemistEventID> eventQuestTrigger;

    /// <summary>
    /// On non-cheat runs EndEvent calls each subscriber separately through the invocation list.
    /// </summary>
    public static event Action eventProgressTrigger;

    private const float SKIP_HOLD_DURATION = 1f;
    /// <summary>
    /// OnSkipButtonHold applies this colour and the squashed scale below; the release and reset
    /// paths restore StaticParameter defaults.
    /// </summary>
    private readonly Color SKIP_BUTTON_HOLD_COLOR = new Color(0.8f, 0.8f, 0.8f);
    private readonly Vector3 SKIP_BUTTON_HOLD_SCALE = new Vector3(1f, 0.9f, 1f);
    /// <summary>
    /// ResumeGame subtracts this from playerEndPos for non-dynamic events. For example, a waypoint
    /// of (100, 240) becomes (100, 200), and the z then becomes 200 / 10 + 4 = 24.
    /// </summary>
    private readonly Vector3 CAMERA_TRACKER_OFFSET = new Vector3(0f, 40f, 0f);
    private const float CAMERA_TRACKER_DELAY = 0.5f;

    private ChemistEventEnum.ChemistEventID chemistEventID;
    private List<ChemistEventActor> chemistEventActor;
    private List<ChemistEventProps> chemistEventProps;
    /// <summary>
    /// The ordered steps being played; eventStepIteration indexes into this list.
    /// </summary>
    private List<ChemistEventStep> chemistEventSequence;
    /// <summary>
    /// Parallel step groups, read by position through GetSimultantStepList.
    /// </summary>
    private List<ChemistEventSimultant> chemistEventSimultant;
    private List<ChemistEventTriggerStacking> chemistEventTrigger;
    /// <summary>
    /// Non-null only when LoadEventSO found a completeDataSO; EndEvent uses it to choose between
    /// ContinueEvent and ResumeGame. LoadEventSOCheat always leaves it null.
    /// </summary>
    private CompleteData completeData;
    private string completeCommand;
    private float eventBlackScreenDuration;
    /// <summary>
    /// Together with eventEndTime, this forms the time window that IsEventReady checks through
    /// TimeManager.IsTimeInRange.
    /// </summary>
    private float eventStartTime = 6f;
    private float eventEndTime = 2f;
    /// <summary>
    /// -1 means no forced time; SetInitialOptionSetting only calls SET_TIME when this differs from
    /// -1.
    /// </summary>
    private float eventForceTime = -1f;
    private float eventTransitionDelay;
    private float eventFadeIn;
    /// <summary>
    /// Black screen length that START_EVENT has already extended by 0.05 s for each
    /// blackScreenStep.
    /// </summary>
    private float eventBlackscreen;
    private float eventFadeOut;
    private List<TimeEnum.DayID> eventActiveDay;
    private bool withoutStartTransition;
    private bool withoutEndTransition;
    private bool disableEnemy;
    private bool disableBackgroundNPC;
    private bool disableHideDog;
    private bool forceHideDogEnd;
    private bool isTriggerOnWake;
    private bool isOverridePlayerPos;
    private bool isDynamicEvent;
    private Vector2 overridePlayerPos;
    /// <summary>
    /// NPCs that took part in the event, collected by SetInitialActorState without duplicates and
    /// handed back to their plans in ResetEventPlayer.
    /// </summary>
    private List<NPC> eventNpcList = new List<NPC>();
    public EventTransition eventTransition;
    /// <summary>
    /// Index of the step currently running; only Play resets it, and the two delay paths advance
    /// it.
    /// </summary>
    private int eventStepIteration;
    private int eventStepTotal;
    /// <summary>
    /// Where ResumeGame places the player: the override position, the last NONE-actor MOVE/START
    /// waypoint, or for dynamic events the player's current position.
    /// </summary>
    private Vector3 playerEndPos;
    public bool isCameraDialog;
    private float skipHold;
    /// <summary>
    /// timeElapsed, timeDelay and isDelay form the frame timer that DelayActionTime arms and
    /// ChemistEventUpdate counts down.
    /// </summary>
    private float timeElapsed;
    private float timeDelay;
    private bool isDelay;
    /// <summary>
    /// 0 means the screen fades out as soon as EventStart runs. Any other value N keeps the screen
    /// black until step N-1 starts in GoToNextEventData.
    /// </summary>
    private int blackScreenStep;
    /// <summary>
    /// Set at the end of Skip; the skip-button visual handlers ignore input while it is true.
    /// </summary>
    private bool isSkip;
    private bool disableSkip;
    /// <summary>
    /// Restored by ResetEventPlayer when it is not NONE. SetEventInitialCamera fills it with the
    /// current BGM when the event overrides the first BGM but names no last one.
    /// </summary>
    private AudioEnum.BGMID lastBGMID;
    private AudioEnum.BGMID firstBGMID;

    [SerializeField]
    private EventSkipButtonHint eventSkipButton;

    [SerializeField]
    private Image skipProgressBar;

    [SerializeField]
    private tk2dSprite skipButton;

    [SerializeField]
    private GameObject skipButtonContainer;

    [SerializeField]
    private GameObject cantSkipButtonContainer;

    private EventStep currentEventStep;
    private bool onSkipButtonHold;

    /// <summary>
    /// Keys are the actual NPC IDs after random placeholders are resolved. SetForcedAnimState
    /// writes to it, and ResetForcedAnimState stops the animation of every entry set to true.
    /// </summary>
    private Dictionary<NPCEnum.NpcID, bool> eventActorForcedAnimState;
    /// <summary>
    /// Spawned prop instances keyed by eventPropsIndex; SetInitialProp rebuilds it for each event.
    /// </summary>
    public Dictionary<string, GameObject> activeEventProps;
    public EventHandler editorOnPlayFinish;

    /// <summary>
    /// Maps each chair moved during the event to the position it had when first registered, so that
    /// ClearChairEvent can put it back.
    /// </summary>
    private Dictionary<ChairObject, Vector3> chairEventDict;

    /// <summary>
    /// Set by START_EVENT_CHEAT; it sends EndEvent down ResumeGameCheat, which skips completion and
    /// quest triggers, and ResumeGameCheat clears it again.
    /// </summary>
    private bool isCheat;

    public Action OnEventScriptEnd;

    /// <summary>
    /// Caller's completion callback. ResumeGame and ResumeGameCheat invoke it once and then drop
    /// it; the ContinueEvent path does not invoke it.
    /// </summary>
    public Action onEventComplete;

    /// <summary>
    /// Rebuilt by SetEventDialogList from the DIALOG steps of the loaded sequence, so it must be
    /// assigned before any event loads.
    /// </summary>
    public List<DialogData> eventDialogList;

    /// <summary>
    /// Switched by EnableController and DisableController; EventControl does nothing while it is
    /// false.
    /// </summary>
    private bool isActive;

    public ControllerActions controller { get; set; }

    /// <summary>
    /// Registers the controller, creates the chair map and enforces a single instance. Destroy is
    /// deferred to the end of the frame, so the lines below still run on a duplicate.
    /// </summary>
    public void Awake()
    {
        InitController();

        chairEventDict = new Dictionary<ChairObject, Vector3>();
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }

        // A skip is completed by the hint button: EventControl only reports holds and releases,
        // and the button raises OnSkipComplete, which reaches Skip through SkipEvent.
        this.eventSkipButton.OnSkipComplete += this.SkipEvent;
        this.eventSkipButton.active = false;
    }

    public void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Per-frame driver. The delay timer uses scaled Time.deltaTime, unlike the realtime wait in
    /// DelayNextAction; for example, DelayActionTime(1.5f) at 60 fps advances the step after about
    /// 90 calls.
    /// </summary>
    public void ChemistEventUpdate()
    {
        if (this.isDelay)
        {
            this.timeElapsed += Time.deltaTime;
            if (this.timeElapsed >= this.timeDelay)
            {
                this.isDelay = false;
                this.timeElapsed = 0f;
                this.timeDelay = 0f;
                this.eventStepIteration++;
                this.GoToNextEventData();
            }
        }
        this.eventSkipButton.SkipHintButtonUpdate();
        this.EventControl();
    }

    /// <summary>
    /// Global event and time-stop flags are set first, and camera tracker tweens from any earlier
    /// event are cancelled. With the defaults and blackScreenStep 4, eventBlackscreen becomes 0.5 +
    /// 4 × 0.05 = 0.7 s.
    /// </summary>
    public void START_EVENT(ChemistEventSO eventSO, Action _action = null, float fadeIn = 0.15f, float blackscreen = 0.5f, float fadeOut = 0.15f)
    {
        ChemistEventManager.ON_EVENT = true;
        TimeManager.TIME_STOP_BY_EVENT = true;
        LeanTween.cancel(ChemistEventManager.GET_CAMERA_TRACKER_OBJECT);
        LeanTween.cancel(ChemistEventManager.GET_CAMERA_TRACKER_PLAYER_OBJECT);

        onEventComplete = _action;
        eventFadeIn = fadeIn;
        eventBlackscreen = blackscreen + (eventSO.blackScreenStep * 0.05f);
        eventFadeOut = fadeOut;

        if (eventSO.GetEventID == ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAIN_ARRIVE)
        {
            UIManager.GAME_HUD.ForceShow();
        }
        UIManager.GAME_HUD.Hide();
        (World.GET_PLAYER as PlayerCharacter).characterInteractible.SetActiveInteractible(false);
        CampTentManager.ShowCountdown(false);
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.EVENT);
        EnableController();

        // Loading must happen before the branch below because it sets withoutStartTransition,
        // isDynamicEvent and the step lists that camera setup reads.
        LoadEventSO(eventSO);
        // There are three setup paths. A dynamic event switches to the dynamic camera and sets up
        // at once. An event without a start transition places the camera and sets up at once.
        // Otherwise the player fades in and returns, and EventPreparation does the setup behind
        // the black screen.
        if (eventSO.isDynamicEvent)
        {
            SetEventInitialCamera(true);
        }
        else if (withoutStartTransition)
        {
            SetEventInitialCamera();
        }
        else
        {
            eventTransition.FadeInTransition(eventFadeIn, EventPreparation);
            return;
        }
        // Immediate path: the order mirrors EventPreparation, and Play comes last because it
        // starts step 0 at once. EventStart is not called here, so only GoToNextEventData can
        // trigger the blackScreenStep fade-out.
        SetInitialProp();
        SetInitialActorState();
        SetInitialOptionSetting();
        SetInitialScript();
        Play();
    }

    /// <summary>
    /// Same flow as START_EVENT, except that it does not stop time or cancel tracker tweens, it
    /// loads through LoadEventSOCheat, and it sets isCheat so that the end path skips completion.
    /// </summary>
    public void START_EVENT_CHEAT(ChemistEventSO eventSO, Action _action = null, float fadeIn = 0.15f, float blackscreen = 0.5f, float fadeOut = 0.15f)
    {
        ChemistEventManager.ON_EVENT = true;

        onEventComplete = _action;
        eventFadeIn = fadeIn;
        eventBlackscreen = blackscreen + (eventSO.blackScreenStep * 0.05f);
        eventFadeOut = fadeOut;

        isCheat = true;

        if (eventSO.GetEventID == ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAIN_ARRIVE)
        {
            UIManager.GAME_HUD.ForceShow();
        }
        UIManager.GAME_HUD.Hide();
        (World.GET_PLAYER as PlayerCharacter).characterInteractible.SetActiveInteractible(false);
        CampTentManager.ShowCountdown(false);
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.EVENT);
        EnableController();

        LoadEventSOCheat(eventSO);
        if (eventSO.isDynamicEvent)
        {
            SetEventInitialCamera(true);
        }
        else if (withoutStartTransition)
        {
            SetEventInitialCamera();
        }
        else
        {
            eventTransition.FadeInTransition(eventFadeIn, EventPreparation);
            return;
        }
        SetInitialProp();
        SetInitialActorState();
        SetInitialOptionSetting();
        SetInitialScript();
        Play();
    }

    /// <summary>
    /// Copies the asset like LoadEventSO but resolves no random actors, leaves completeData null
    /// and does not configure the skip button. randomActorMap stays empty, so the actor remapping
    /// below never matches.
    /// </summary>
    public void LoadEventSOCheat(ChemistEventSO eventSO)
    {
        this.chemistEventID = eventSO.GetEventID;
        this.chemistEventActor = new List<ChemistEventActor>();
        this.eventActorForcedAnimState = new Dictionary<NPCEnum.NpcID, bool>();
        Dictionary<NPCEnum.NpcID, NPCEnum.NpcID> randomActorMap = new Dictionary<NPCEnum.NpcID, NPCEnum.NpcID>();
        foreach (ChemistEventActor sourceActor in eventSO.chemistEventActor)
        {
            ChemistEventActor item = new ChemistEventActor();
            // Each actor gets a new per-run object filled from the asset entry.
            item.CloneForPlayer(sourceActor);           
            this.chemistEventActor.Add(item);
        }

        this.chemistEventProps = new List<ChemistEventProps>();
        foreach (ChemistEventProps sourceProps in eventSO.chemistEventProps)
        {
            ChemistEventProps item = new ChemistEventProps();
            item.Clone(sourceProps);
            this.chemistEventProps.Add(item);
        }

        this.chemistEventSimultant = new List<ChemistEventSimultant>();
        foreach (ChemistEventSimultant sourceSimultant in eventSO.chemistEventSimultant)
        {
            ChemistEventSimultant item = new ChemistEventSimultant();
            item.stepIndex = sourceSimultant.stepIndex;
            item.stepList = new List<ChemistEventStep>();
            foreach (ChemistEventStep sourceStep in sourceSimultant.stepList)
            {
                ChemistEventStep item2 = new ChemistEventStep();
                // Parallel steps are always filled as actor steps, and their actor name is
                // rewritten only when it is a resolved placeholder.
                item2.CloneActor(sourceStep);
                if (randomActorMap.ContainsKey(sourceStep.GetEventActor))
                {
                    item2.eventActor = randomActorMap[sourceStep.GetEventActor].ToString();
                }
                item.stepList.Add(item2);
            }
            this.chemistEventSimultant.Add(item);
        }

        this.chemistEventSequence = new List<ChemistEventStep>();
        foreach (ChemistEventStep sourceStep in eventSO.chemistEventSequence)
        {
            ChemistEventStep item = new ChemistEventStep();
            // CAMERA steps are copied with CloneCamera and never remapped; all other step types
            // are copied with CloneActor and may have their actor rewritten.
            if (sourceStep.GetEventType == ChemistEventEnum.ChemistEventActionType.CAMERA)
            {
                item.CloneCamera(sourceStep);
            }
            else
            {
                item.CloneActor(sourceStep);

                if (randomActorMap.ContainsKey(sourceStep.GetEventActor))
                {
                    item.eventActor = randomActorMap[sourceStep.GetEventActor].ToString();
                }
            }
            this.chemistEventSequence.Add(item);
        }

        this.chemistEventTrigger = new List<ChemistEventTriggerStacking>();
        foreach (ChemistEventTriggerStacking sourceTrigger in eventSO.chemistEventTrigger)
        {
            ChemistEventTriggerStacking item = new ChemistEventTriggerStacking();
            item.Clone(sourceTrigger);
            this.chemistEventTrigger.Add(item);
        }

        this.eventActiveDay = new List<TimeEnum.DayID>();
        foreach (TimeEnum.DayID value in eventSO.eventActiveDay)
        {
            this.eventActiveDay.Add(value);
        }
        this.completeData = null;
        this.completeCommand = "";

        this.eventStartTime = eventSO.eventStartTime;
        this.eventEndTime = eventSO.eventEndTime;
        this.eventForceTime = eventSO.eventForceTime;
        this.disableEnemy = eventSO.disableEnemy;
        this.withoutStartTransition = eventSO.withoutStartTransition;
        this.withoutEndTransition = eventSO.withoutEndTransition;
        this.disableBackgroundNPC = eventSO.disableBackgroundNPC;
        this.disableHideDog = eventSO.disableHideDog;
        this.forceHideDogEnd = eventSO.forceHideDogEnd;
        this.isTriggerOnWake = eventSO.isTriggerOnWake;
        this.blackScreenStep = eventSO.blackScreenStep;
        this.isOverridePlayerPos = eventSO.isOverridePlayerPos;
        this.overridePlayerPos = eventSO.overridePlayerPos;
        this.isDynamicEvent = eventSO.isDynamicEvent;
        this.disableSkip = eventSO.disableSkip;
        this.lastBGMID = eventSO.GetLastOverrideBGM;
        this.firstBGMID = eventSO.GetFirstOverrideBGM;

        SetEventDialogList();
    }

    /// <summary>
    /// actorList, when given, supplies replacements for random placeholders in actor order. For
    /// example, actors [RANDOM, X, RANDOM_BATH_F_01] with actorList [A, B] map RANDOM to A and
    /// RANDOM_BATH_F_01 to B, and steps naming those placeholders are rewritten to "A" and "B".
    /// </summary>
    public void LoadEventSO(ChemistEventSO eventSO, List<NPCEnum.NpcID> actorList = null)
    {
        this.chemistEventID = eventSO.GetEventID;
        this.chemistEventActor = new List<ChemistEventActor>();
        eventActorForcedAnimState = new Dictionary<NPCEnum.NpcID, bool>();

        int actorListIndex = 0;
        Dictionary<NPCEnum.NpcID, NPCEnum.NpcID> randomActorMap = new Dictionary<NPCEnum.NpcID, NPCEnum.NpcID>();
        foreach (ChemistEventActor sourceActor in eventSO.chemistEventActor)
        {
            ChemistEventActor item = new ChemistEventActor();
            item.CloneForPlayer(sourceActor);
            // These placeholder IDs are replaced by concrete NPCs; any other ID is used as it
            // stands.
            if (sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_M_01 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_M_02 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_M_03 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_M_04 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_M_05 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_F_01 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_F_02 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_F_03 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_F_04 ||
                sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM_BATH_F_05)
            {
                if (actorList != null && actorList.Count > 0)
                {
                    // Rewriting the actor's NPC name means chemistEventActor holds real IDs, which
                    // match the remapped steps that SetInitialActorState searches.
                    item.eventActorNPC = actorList[actorListIndex].ToString();
                    randomActorMap.Add(sourceActor.GetActorNPC, actorList[actorListIndex]);
                    eventActorForcedAnimState.Add(actorList[actorListIndex], false);
                    actorListIndex++;
                }
                else
                {
                    System.Collections.Generic.List<NPCEnum.NpcID> list = null;
                    // Without an explicit list, RANDOM draws from the active NPC list, and names
                    // containing RANDOM_BATH draw from the bath list for that placeholder.
                    if (sourceActor.GetActorNPC == NPCEnum.NpcID.RANDOM)
                    {
                        list = NPCManager.GET_ACTIVE_NPC_LIST;
                    }

                    if (sourceActor.eventActorNPC.Contains("RANDOM_BATH"))
                    {
                        list = NPCManager.GET_RANDOM_NPC_BATH(sourceActor.GetActorNPC);
                    }

                    System.Random random = new System.Random();
                    NPCEnum.NpcID npcID = list[random.Next(list.Count)];

                    // Draws again until the NPC is neither already chosen for another placeholder
                    // nor listed as a fixed actor in the asset, so one NPC never plays two roles.
                    while (randomActorMap.ContainsValue(npcID) || eventSO.chemistEventActor.Any(a => a.GetActorNPC == npcID))
                    {
                        npcID = list[random.Next(list.Count)];
                    }

                    item.eventActorNPC = npcID.ToString();
                    randomActorMap.Add(sourceActor.GetActorNPC, npcID);
                    eventActorForcedAnimState.Add(npcID, false);
                }
            }
            else
            {
                // Fixed actors are registered with the forced-animation flag off, keyed by their
                // own ID.
                eventActorForcedAnimState.Add(sourceActor.GetActorNPC, false);
            }
            this.chemistEventActor.Add(item);
        }

        this.chemistEventProps = new List<ChemistEventProps>();
        foreach (ChemistEventProps sourceProps in eventSO.chemistEventProps)
        {
            ChemistEventProps item = new ChemistEventProps();
            item.Clone(sourceProps);
            this.chemistEventProps.Add(item);
        }

        this.chemistEventSimultant = new List<ChemistEventSimultant>();
        foreach (ChemistEventSimultant sourceSimultant in eventSO.chemistEventSimultant)
        {
            ChemistEventSimultant item = new ChemistEventSimultant();
            item.stepIndex = sourceSimultant.stepIndex;
            item.stepList = new List<ChemistEventStep>();
            foreach (ChemistEventStep sourceStep in sourceSimultant.stepList)
            {
                ChemistEventStep item2 = new ChemistEventStep();
                item2.CloneActor(sourceStep);
                if (randomActorMap.ContainsKey(sourceStep.GetEventActor))
                {
                    item2.eventActor = randomActorMap[sourceStep.GetEventActor].ToString();
                }
                item.stepList.Add(item2);
            }
            this.chemistEventSimultant.Add(item);
        }

        this.chemistEventSequence = new List<ChemistEventStep>();
        foreach (ChemistEventStep sourceStep in eventSO.chemistEventSequence)
        {
            ChemistEventStep item = new ChemistEventStep();
            if (sourceStep.GetEventType == ChemistEventEnum.ChemistEventActionType.CAMERA)
            {
                item.CloneCamera(sourceStep);
            }
            else
            {
                item.CloneActor(sourceStep);

                if (randomActorMap.ContainsKey(sourceStep.GetEventActor))
                {
                    item.eventActor = randomActorMap[sourceStep.GetEventActor].ToString();
                }
            }
            this.chemistEventSequence.Add(item);
        }

        this.chemistEventTrigger = new List<ChemistEventTriggerStacking>();
        foreach (ChemistEventTriggerStacking sourceTrigger in eventSO.chemistEventTrigger)
        {
            ChemistEventTriggerStacking item = new ChemistEventTriggerStacking();
            item.Clone(sourceTrigger);
            this.chemistEventTrigger.Add(item);
        }

        this.eventActiveDay = new List<TimeEnum.DayID>();
        foreach (TimeEnum.DayID value in eventSO.eventActiveDay)
        {
            this.eventActiveDay.Add(value);
        }

        // The completion data is copied per run; its command text is kept in completeCommand.
        if (eventSO.completeDataSO != null)
        {
            this.completeData = new CompleteData();
            this.completeData.Clone(eventSO.completeDataSO);
            this.completeCommand = eventSO.completeDataSO.commandUI;
        }
        else
        {
            this.completeData = null;
            this.completeCommand = "";
        }

        this.eventStartTime = eventSO.eventStartTime;
        this.eventEndTime = eventSO.eventEndTime;
        this.eventForceTime = eventSO.eventForceTime;
        this.disableEnemy = eventSO.disableEnemy;
        this.withoutStartTransition = eventSO.withoutStartTransition;
        this.withoutEndTransition = eventSO.withoutEndTransition;
        this.disableBackgroundNPC = eventSO.disableBackgroundNPC;
        this.disableHideDog = eventSO.disableHideDog;
        this.forceHideDogEnd = eventSO.forceHideDogEnd;
        this.isTriggerOnWake = eventSO.isTriggerOnWake;
        this.blackScreenStep = eventSO.blackScreenStep;
        this.isOverridePlayerPos = eventSO.isOverridePlayerPos;
        this.overridePlayerPos = eventSO.overridePlayerPos;
        this.isDynamicEvent = eventSO.isDynamicEvent;
        this.disableSkip = eventSO.disableSkip;
        this.lastBGMID = eventSO.GetLastOverrideBGM;
        this.firstBGMID = eventSO.GetFirstOverrideBGM;

        SetEventDialogList();

        // Configures the hint button for this event's disableSkip; hideSkipButton then deactivates
        // it regardless.
        eventSkipButton.Set(disableSkip);

        if (eventSO.hideSkipButton)
        {
            eventSkipButton.active = false;
        }
    }

    /// <summary>
    /// Fade-in callback: the scene is set up while the screen is covered, and after a black screen
    /// of eventBlackscreen seconds EventStart begins playback.
    /// </summary>
    private void EventPreparation()
    {
        SetInitialProp();
        SetEventInitialCamera();
        SetInitialActorState();
        SetInitialOptionSetting();
        SetInitialScript();
        eventTransition.BlackScreenTransition(eventBlackscreen, EventStart);
    }

    /// <summary>
    /// With blackScreenStep 0 the fade-out starts together with step 0. Otherwise the screen stays
    /// black until GoToNextEventData reaches step blackScreenStep-1.
    /// </summary>
    private void EventStart()
    {
        if (blackScreenStep == 0)
        {
            eventTransition.FadeOutTransition(eventFadeOut);
            Play();
        }
        else
        {
            Play();
        }

        // Static events refresh the field and chunk data around the event camera, which
        // SetEventInitialCamera has already placed.
        if (!isDynamicEvent)
        {
            RegionDataManager.REFRESH_FIELD_ID(World.GET_CAMERA_POSITION, this.disableHideDog);
            RegionDataManager.CHUNK_TEST(World.GET_CAMERA_POSITION, true);
        }
    }

    /// <summary>
    /// Applies the asset's world options. ResetEventPlayer undoes the background NPC and enemy
    /// changes, while a forced time is left as set.
    /// </summary>
    private void SetInitialOptionSetting()
    {
        if (disableBackgroundNPC)
        {
            NPCManager.SET_NON_EVENT_NPC_ACTIVE_STATE = false;
        }

        if (!disableHideDog)
        {
            DogieManager.Instance.EVENT_HIDE_DOGIE();
        }

        if (eventForceTime != -1)
        {
            TimeManager.SET_TIME(eventForceTime);
        }

        if (disableEnemy)
        {
            BattleController.Instance.enemyPoolingController.Hide();
        }

        if (!IsDynamic)
        {
            ChemistInteractibleManager.RESET_DOOR();
        }
    }

    /// <summary>
    /// For a static event, the camera follows the tracker object placed at the first camera MOVE or
    /// TO_POSITION step, or follows the player when no such step exists. The tracker is marked
    /// inactive before the event camera is switched on.
    /// </summary>
    private void SetEventInitialCamera(bool isDynamic = false)
    {
        if (isDynamic)
        {
            World.GET_GAME_CAMERA.SetVcamEventDynamic();
            return;
        }

        ChemistEventStep cameraStep = chemistEventSequence.FirstOrDefault(e => e.GetEventType == ChemistEventEnum.ChemistEventActionType.CAMERA
            && (e.GetEventCameraType == ChemistEventEnum.ChemistEventCameraType.CAMERA_MOVE || e.GetEventCameraType == ChemistEventEnum.ChemistEventCameraType.CAMERA_TO_POSITION));        

        // Keeps the BGM that was playing so that ResetEventPlayer can return to it when the event
        // overrides only the first BGM. This capture runs only for static events.
        if (firstBGMID != AudioEnum.BGMID.NONE && lastBGMID == AudioEnum.BGMID.NONE)
        {
            lastBGMID = Chemist_BGM.GetCurrentBGM;
        }

        if (cameraStep != null)
        {
            World.GET_GAME_CAMERA.SetEventCameraTarget(ChemistEventManager.GET_CAMERA_TRACKER_OBJECT);
            ChemistEventManager.GET_CAMERA_TRACKER_OBJECT.transform.position = cameraStep.eventCameraPos;
        }
        else
        {
            World.GET_GAME_CAMERA.SetEventCameraTarget(World.GET_PLAYER.gameObject);
        }

        ChemistEventManager.GET_CAMERA_TRACKER_OBJECT.GetComponent<CameraEventUpdate>().isTrackerActive = false;
        World.GET_GAME_CAMERA.SetVcamEvent();
    }

    /// <summary>
    /// Places each actor at the start of its first START or MOVE step. First throws when an actor
    /// has no such step, so every actor needs one in the sequence.
    /// </summary>
    public void SetInitialActorState(bool isFromDoor = false)
    {
        NPC Npc = null;
        foreach (ChemistEventActor chemistEventActor in this.chemistEventActor)
        {
            ActorEvent actorEvent = ActorEvent.GetActorEvent(chemistEventActor.GetActorNPC);
            ChemistEventStep step = chemistEventSequence.First(e => e.GetEventActor == chemistEventActor.GetActorNPC
            && (e.GetEventType == ChemistEventEnum.ChemistEventActionType.START || e.GetEventType == ChemistEventEnum.ChemistEventActionType.MOVE));

            Vector3 pos = Vector3.zero;
            GlobalEnum.Direction dir = step.eventWaypoint.WAYPOINT_DIRECTION;
            // A waypoint with no direction defaults to facing Bottom.
            dir = dir == GlobalEnum.Direction.None ? GlobalEnum.Direction.Bottom : dir;

            // START steps for NPCs (not NONE or CAMERA) ignore the waypoint direction and face the
            // player instead.
            if (step.GetEventType == ChemistEventEnum.ChemistEventActionType.START &&
                chemistEventActor.GetActorNPC != NPCEnum.NpcID.NONE &&
                chemistEventActor.GetActorNPC != NPCEnum.NpcID.CAMERA)
            {
                 dir = NPCManager.GET_NPC(chemistEventActor.GetActorNPC).GetDirectionToPlayer();
            }

            if (isDynamicEvent)
            {
                pos = actorEvent.GetCurrentPosition;
            }
            else
            {
                // The depth z is y / 10, so a waypoint at (320, 150) is placed at z = 15.
                pos = step.eventWaypoint.WAYPOINT_POSITION;
                pos.z = pos.y / 10f;
            }

            // A player actor whose first step is START stays where it currently is, even in static
            // events.
            if (actorEvent is PlayerEvent && step.GetEventType == ChemistEventEnum.ChemistEventActionType.START)
            {
                pos = actorEvent.GetCurrentPosition;
            }

            actorEvent.ResetForEvent(isDynamicEvent);
            actorEvent.SetInitialActor(pos, dir, isDynamicEvent);

            if (chemistEventActor.GetActorNPC != NPCEnum.NpcID.NONE)
            {
                Npc = NPCManager.GET_NPC(chemistEventActor.GetActorNPC);
                if (!this.eventNpcList.Contains(Npc))
                {
                    this.eventNpcList.Add(Npc);
                }
            }
        }

        // When there is no override and no NONE-actor MOVE/START step, playerEndPos keeps whatever
        // value it had before.
        if (isOverridePlayerPos)
        {
            playerEndPos = overridePlayerPos;
        }
        else
        {
            ChemistEventStep playerLastStep = chemistEventSequence.FindLast(x => x.GetEventActor == NPCEnum.NpcID.NONE && (x.GetEventType == ChemistEventEnum.ChemistEventActionType.MOVE || x.GetEventType == ChemistEventEnum.ChemistEventActionType.START));

            if (playerLastStep != null)
            {
                playerEndPos = playerLastStep.eventWaypoint.WAYPOINT_POSITION;
            }
        }
    }

    /// <summary>
    /// Resets the static handlers before subscribing, so only this event's SCRIPT steps receive end
    /// and skip calls. Each script object's initial action runs here, before Play.
    /// </summary>
    private void SetInitialScript()
    {
        List<string> scriptActions = new List<string>();
        ChemistEventPlayer.eventEndHandler = null;
        ChemistEventPlayer.eventSkipHandler = null;
        foreach (ChemistEventStep step in
            this.chemistEventSequence.FindAll(x => x.GetEventType == ChemistEventEnum.ChemistEventActionType.SCRIPT)
            )
        {
            step.GetEventScriptObject.SetInitialAction();
            ChemistEventPlayer.eventEndHandler += step.GetEventScriptObject.SetEndAction;
            ChemistEventPlayer.eventSkipHandler += step.GetEventScriptObject.SetSkipAction;
            scriptActions.Add(step.eventScriptAction);
        }
    }

    private void SetEventDialogList()
    {
        eventDialogList.Clear();
        for (int i = 0; i < chemistEventSequence.Count; i++)
        {
            ChemistEventStep step = chemistEventSequence[i];
            // Step types are compared as strings against the enum name; DIALOG steps with a null
            // dialog are skipped, and the order follows the sequence.
            if (step.eventType == ChemistEventEnum.ChemistEventActionType.DIALOG.ToString())
            {
                DialogData dialog = step.eventDialog;
                if (dialog != null)
                {
                    eventDialogList.Add(dialog);
                }
            }
        }
    }

    /// <summary>
    /// Spawns every prop for the event. TEXTURE props use a base prefab loaded from Resources with
    /// the prop's sprite, and the other types instantiate their own prefab. Entries with the same
    /// index overwrite each other.
    /// </summary>
    private void SetInitialProp()
    {
        this.activeEventProps = new Dictionary<string, GameObject>();

        foreach (ChemistEventProps propsData in this.chemistEventProps)
        {
            if (propsData.GetEventPropsType == PropsType.TEXTURE)
            {
                GameObject obj = Resources.Load<GameObject>("EventPropData/EVENT_OBJECT_BASE_PREFAB");
                // z is y / 10 plus the prop's own z offset; for example, (50, 200, 1) gives z =
                // 21.
                Vector3 cordZY10 = new Vector3(propsData.eventObjectPos.x, propsData.eventObjectPos.y, propsData.eventObjectPos.y / 10f + propsData.eventObjectPos.z);
                var go = GameObject.Instantiate(obj, cordZY10, Quaternion.identity);
                go.GetComponent<SpriteRenderer>().sprite = propsData.eventObjectTex;
                this.activeEventProps[propsData.eventPropsIndex] = go;
            }
            else
            {
                GameObject obj = propsData.eventObjectPrefab;
                Vector3 cordZY10 = new Vector3(propsData.eventObjectPos.x, propsData.eventObjectPos.y, propsData.eventObjectPos.y / 10f + propsData.eventObjectPos.z);
                this.activeEventProps[propsData.eventPropsIndex] = GameObject.Instantiate(obj, cordZY10, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Resets step, timer and skip state for a fresh run, reads the total from the loaded sequence
    /// and starts step 0.
    /// </summary>
    private void Play()
    {
        UIManager.CHEMIST_LEGEND.Hide();

        this.eventStepIteration = 0;
        this.timeElapsed = 0.0f;
        this.eventStepTotal = this.chemistEventSequence.Count;
        this.currentEventStep = null;
        this.skipHold = 0f;
        this.HideSkipButton();
        this.isSkip = false;
        this.inputSkip = true;
        this.skipButtonContainer.SetActive(false);
        this.cantSkipButtonContainer.SetActive(false);
        this.onSkipButtonHold = false;
        EventStepDialog.skipEvent = false;
        NPCManager.HideNpcQuestHint();
        DogieManager.Instance.RESET_EVENT();

        this.GoToNextEventData();
    }

    /// <summary>
    /// Starts the step at eventStepIteration while steps remain. When the steps run out, it ends
    /// the event, either directly or after a UI transition, depending on withoutEndTransition.
    /// </summary>
    protected virtual void GoToNextEventData()
    {
        if (this.eventStepIteration < this.eventStepTotal)
        {
            // For example, with blackScreenStep 3 the fade-out starts when step index 2 begins.
            if (this.blackScreenStep != 0 && this.eventStepIteration == this.blackScreenStep - 1)
            {
                eventTransition.FadeOutTransition(eventFadeOut);
            }

            if (this.eventStepIteration >= this.chemistEventSequence.Count)
            {
                Debug.LogError("Error at " + this.chemistEventID);
            }

            EventStep step = EventStep.InitStep(this.chemistEventSequence[this.eventStepIteration]);
            this.currentEventStep = step;
            step.DoAction();

            // Input forwarding is turned off whenever a step starts; EventControl passes input to
            // the step only after canInput is set true again.
            this.canInput = false;

            return;
        }

        if (this.withoutEndTransition)
        {
            this.EndEvent();
            return;
        }

        UIManager.TRANSITION.Call(this.EndEvent, 0.5f, 0.5f, 1f, false);
    }

    /// <summary>
    /// Coroutine that waits in real time, so it is unaffected by time scale. With no delay given
    /// and a UI diagnose script as the next step, it waits 2 s; for example, at step 4 of 10, when
    /// step 5 is a diagnose script, step 5 starts 2 s later.
    /// </summary>
    public IEnumerator DelayNextAction(float delay = 0f)
    {
        if (eventStepIteration < chemistEventSequence.Count - 1 && delay == 0 && chemistEventSequence[eventStepIteration + 1].GetEventScriptObject is ChemistEventActionScript.ChemistEventScriptActionUIDiagnose)
        {
            delay = 2.0f;
        }
        yield return new WaitForSecondsRealtime(delay);
        eventStepIteration++;
        GoToNextEventData();
    }

    /// <summary>
    /// Timer-based counterpart of DelayNextAction with the same 2 s rule; ChemistEventUpdate
    /// advances the step once the scaled time reaches the delay, so a delay of 0 advances on the
    /// next update.
    /// </summary>
    public void DelayActionTime(float delay)
    {
        if (eventStepIteration < chemistEventSequence.Count - 1 && delay == 0 && chemistEventSequence[eventStepIteration + 1].GetEventScriptObject is ChemistEventActionScript.ChemistEventScriptActionUIDiagnose)
        {
            delay = 2.0f;
        }

        this.timeElapsed = 0f;
        this.timeDelay = delay;
        this.isDelay = true;
    }

    /// <summary>
    /// Cancels any pending timer so that ChemistEventUpdate cannot start another step, lets the
    /// current step finish, marks dialogs as skipped and ends the event. When there is no end
    /// transition, EndEvent runs before the skip handlers fire.
    /// </summary>
    private void Skip()
    {
        isDelay = false;
        timeElapsed = 0f;
        timeDelay = 0f;

        if (this.currentEventStep != null)
        {
            this.currentEventStep.SkipStepHandle();
        }

        EventStepDialog.skipEvent = true;

        if (this.withoutEndTransition)
        {
            this.EndEvent();
        }
        else
        {
            UIManager.TRANSITION.Call(this.EndEvent, 0.5f, 0.5f, 1f, true);
        }

        if (ChemistEventPlayer.eventSkipHandler != null)
        {
            ChemistEventPlayer.eventSkipHandler();
        }

        this.isSkip = true;
        this.HideSkipButton();
    }

    /// <summary>
    /// Adapts the hint button's EventHandler signature to Skip.
    /// </summary>
    private void SkipEvent(object s, EventArgs e)
    {
        this.Skip();
    }

    /// <summary>
    /// Undoes what the event set up: tweens, background NPCs, enemies, NPC schedules, props, forced
    /// animations, chairs, the skip button, audio and UI. Static events move their NPCs on to the
    /// next plan; dynamic ones let them continue the current plan.
    /// </summary>
    private void ResetEventPlayer()
    {
        LeanTween.cancel(ChemistEventManager.GET_CAMERA_TRACKER_OBJECT);
        LeanTween.cancel(ChemistEventManager.GET_CAMERA_TRACKER_PLAYER_OBJECT);

        if (disableBackgroundNPC)
        {
            NPCManager.SET_NON_EVENT_NPC_ACTIVE_STATE = true;
        }

        if (disableEnemy)
        {
            BattleController.Instance.enemyPoolingController.Show();
        }

        for (int i = 0; i < eventNpcList.Count; i++)
        {
            if (!IsDynamic)
            {
                eventNpcList[i].SkipToNextPlan();
            }
            else
            {
                eventNpcList[i].ContinueCurrentPlan();
            }
        }

        eventNpcList.Clear();

        ClearProps();
        ResetForcedAnimState();
        ClearChairEvent();
        ResetSkipButton();

        Chemist_Snapshot.StopPause();

        if (lastBGMID != AudioEnum.BGMID.NONE)
        {
            Chemist_BGM.PLAY_MAIN_BGM(lastBGMID, -1, 0f);
        }

        // The indoor snapshot is chosen from the player's x position: above -7000 stops it,
        // otherwise it plays.
        if (PlayerCharacter.Instance.transform.position.x > -7000f)
        {
            Chemist_Snapshot.StopIndoor();
        }
        else
        {
            Chemist_Snapshot.PlayIndoor();
        }

        PlayerCharacter.Instance.ResetSitEvent();
        PlayerCharacter.Instance.ResetAlpha();
        NPCManager.RefreshNpcQuestHint();
        CampTentManager.ShowCountdown(true);
        ChemistEventManager.RemoveBulletinNews(chemistEventID);
        eventSkipButton.active = false;
    }

    /// <summary>
    /// The order matters: the scene is reset and control is disabled before the end handlers and
    /// editor callback run. Non-cheat runs then record completion and raise the quest and progress
    /// events before deciding how play resumes.
    /// </summary>
    private void EndEvent()
    {
        ResetEventPlayer();
        ControllerManager.CONTROL_ACTIVE = false;

        if (ChemistEventPlayer.eventEndHandler != null)
        {
            ChemistEventPlayer.eventEndHandler();
        }

        if (this.editorOnPlayFinish != null)
        {
            this.editorOnPlayFinish(this, new EventArgs());
        }

        if (!this.isCheat)
        {
            ChemistEventManager.COMPLETE_EVENT(this.chemistEventID);

            if (ChemistEventPlayer.eventQuestTrigger != null)
            {
                ChemistEventPlayer.eventQuestTrigger(this.chemistEventID);
            }

            if (ChemistEventPlayer.eventProgressTrigger != null)
            {
                Delegate[] invocationList = ChemistEventPlayer.eventProgressTrigger.GetInvocationList();
                foreach (Delegate d in invocationList)
                {
                    d.DynamicInvoke();
                }
            }

            // Without completion data the game simply resumes. With a follow-up event,
            // ContinueEvent hands over without restoring the camera, control or HUD. Otherwise
            // ResumeGame restores play and then executes the completion data.
            if (this.completeData == null)
            {
                this.ResumeGame();
                return;
            }
            if (this.completeData.hasNextEvent)
            {
                this.ContinueEvent();
                return;
            }
            this.ResumeGame();
            return;
        }
        else
        {
            Debug.Log("RESUME GAME CHEAT!");
            this.ResumeGameCheat();
        }
    }

    /// <summary>
    /// Clears ON_EVENT so that the completion data can start the next event. Time stop and
    /// CONTROL_ACTIVE stay as EndEvent left them, and the data is dropped after executing so it
    /// runs once.
    /// </summary>
    private void ContinueEvent()
    {
        ChemistEventManager.ON_EVENT = false;

        if (this.completeData != null)
        {
            this.completeData.Execute(false);
            this.completeData = null;
        }
    }

    /// <summary>
    /// Restores normal play after an event. The transition is removed, flags are cleared, the
    /// caller's callback runs once, and the player is placed at playerEndPos with z = y / 10 + 4.
    /// After that the cameras, game control and the dog's visibility are reset.
    /// </summary>
    private void ResumeGame()
    {
        eventTransition.Remove(true);

        NPCManager.ON_EVENT_END();
        ChemistEventManager.ON_EVENT = false;
        TimeManager.TIME_STOP_BY_EVENT = false;

        if (onEventComplete != null)
        {
            onEventComplete();
        }
        onEventComplete = null;

        PlayerCharacter player = World.GET_PLAYER as PlayerCharacter;
        player.SetCharacterOnGame();

        if (isDynamicEvent)
        {
            playerEndPos = player.transform.localPosition;
        }
        else
        {
            playerEndPos -= CAMERA_TRACKER_OFFSET;
        }

        // For example, an end position of (100, 200) becomes (100, 200, 24).
        playerEndPos = new Vector3(playerEndPos.x, playerEndPos.y, playerEndPos.y / 10f + 4f);

        player.SetPosition(playerEndPos);
        World.GET_GAME_CAMERA.ResetVcamEvent();
        World.GET_GAME_CAMERA.ResetVcamEventDynamic();
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
        ControllerManager.CONTROL_ACTIVE = true;
        DogieManager.Instance.forceHideByEvent = false;

        // Only static events refresh the field ID at the end position, and the dog is shown only
        // when the area is not indoor.
        if (!isDynamicEvent)
        {
            RegionDataManager.REFRESH_FIELD_ID(playerEndPos);
            if (!RegionDataManager.IS_INDOOR)
            {
                DogieManager.Instance.SHOW_DOGIE(playerEndPos);
            }
        }

        UIManager.GAME_HUD.Show();
        // Completion data runs last, after the HUD is back, and is cleared so it executes only
        // once.
        if (this.completeData != null)
        {
            this.completeData.Execute(false);
            this.completeData = null;
        }
    }

    /// <summary>
    /// Cheat end path: it clears the flags and resets the cameras, control and HUD, but does not
    /// move the player or refresh the region. It calls the callback once and then clears isCheat.
    /// </summary>
    private void ResumeGameCheat()
    {
        ChemistEventManager.ON_EVENT = false;
        TimeManager.TIME_STOP_BY_EVENT = false;

        PlayerCharacter player = World.GET_PLAYER as PlayerCharacter;
        player.SetCharacterOnGame();

        World.GET_GAME_CAMERA.ResetVcamEvent();
        World.GET_GAME_CAMERA.ResetVcamEventDynamic();
        ControllerManager.CONTROL_ACTIVE = true;
        DogieManager.Instance.forceHideByEvent = false;

        UIManager.GAME_HUD.Show();

        if (onEventComplete != null)
        {
            onEventComplete();
        }
        onEventComplete = null;

        isCheat = false;
    }

    /// <summary>
    /// Destroys every spawned prop instance; the dictionary itself is replaced by the next
    /// SetInitialProp.
    /// </summary>
    private void ClearProps()
    {
        foreach (KeyValuePair<string, GameObject> kvp in this.activeEventProps)
        {
            UnityEngine.Object.Destroy(kvp.Value);
        }
    }

    /// <summary>
    /// Runs only while the controller is enabled. Step input goes to the current step only when
    /// canInput is true, while skip input works regardless of canInput unless the event disables
    /// skipping.
    /// </summary>
    private void EventControl()
    {
        if (!this.isActive) return;

        if (this.canInput)
        {
            if (this.currentEventStep != null)
            {
                this.currentEventStep.InputHandle(controller);
            }
        }
        if (!disableSkip)
        {
            if (controller.CANCEL_BUTTON.IsPressed)
            {
                eventSkipButton.OnSkipButtonHold();
            }
            else if (controller.CANCEL_BUTTON.WasReleased)
            {
                eventSkipButton.OnSkipButtonRelease();
            }
        }
    }


    /// <summary>
    /// Shows the skip container in its pressed colour and scale; ignored once a skip has happened.
    /// </summary>
    private void OnSkipButtonHold()
    {
        if (isSkip) return;

        skipButtonContainer.SetActive(true);
        skipButton.color = SKIP_BUTTON_HOLD_COLOR;
        skipButton.transform.localScale = SKIP_BUTTON_HOLD_SCALE;
        onSkipButtonHold = true;
    }

    /// <summary>
    /// Returns the skip button to its default colour and scale while keeping it visible; ignored
    /// once a skip has happened.
    /// </summary>
    private void OnSkipButtonRelease()
    {
        if (isSkip) return;

        skipButtonContainer.SetActive(true);
        skipButton.color = StaticParameter.DEFAULT_COLOR;
        skipButton.transform.localScale = StaticParameter.VECTOR_ONE;
        onSkipButtonHold = false;

    }

    /// <summary>
    /// Puts every skip flag and visual back to its initial state so that the next event starts
    /// unpressed; called from ResetEventPlayer.
    /// </summary>
    private void ResetSkipButton()
    {
        isSkip = false;
        onSkipButtonHold = false;
        skipButton.color = StaticParameter.DEFAULT_COLOR;
        skipButton.transform.localScale = StaticParameter.VECTOR_ONE;
        skipHold = 0f;
        skipProgressBar.fillAmount = 0f;
        skipButtonContainer.SetActive(false);
    }

    /// <summary>
    /// Hides both skip containers without touching the pressed state or the progress.
    /// </summary>
    private void HideSkipButton()
    {
        skipButtonContainer.SetActive(false);
        cantSkipButtonContainer.SetActive(false);
    }

    /// <summary>
    /// Only IDs registered during loading can be set; an unknown ID is logged and ignored. Entries
    /// set to true have their animation stopped by ResetForcedAnimState at the end.
    /// </summary>
    public void SetForcedAnimState(NPCEnum.NpcID npcID, bool value)
    {
        if (!eventActorForcedAnimState.ContainsKey(npcID))
        {
            Debug.LogError("EVENT PLAYER : NPC ID NOT REGISTERED IN DICTIONARY : " + npcID);
            return;
        }
        eventActorForcedAnimState[npcID] = value;
    }

    /// <summary>
    /// True when SetChairEvent has not registered this chair during the current event.
    /// </summary>
    public bool IsEmptyChairEvent(ChairObject _chairObjectEvent)
    {
        return !this.chairEventDict.Keys.Contains(_chairObjectEvent);
    }

    public void ResetForcedAnimState()
    {
        // Takes a snapshot with ToList before stopping animations; the flags themselves stay true
        // until the next load rebuilds the dictionary.
        foreach (var id in eventActorForcedAnimState.Where(x => x.Value == true).Select(x => x.Key).ToList())
        {
            ActorEvent.GetActorEvent(id).StopForcedAnimation();
        }
    }

    /// <summary>
    /// True only when the current step is this actor's first MOVE step. For example, with MOVE
    /// steps at indices 3 and 7 it returns true at 3 and false at 7. An actor with no MOVE step
    /// gets -1 from FindIndex and therefore false.
    /// </summary>
    public bool IsNextStepMove(NPCEnum.NpcID actor)
    {
        if (actor == NPCEnum.NpcID.CAMERA) return false;
        if (eventStepIteration != chemistEventSequence.FindIndex(x => x.GetEventActor == actor && x.GetEventType == ChemistEventEnum.ChemistEventActionType.MOVE))
        {
            return false;
        }

        return true;
    }

    public ChemistEventEnum.ChemistEventID GetEventID { get { return this.chemistEventID; } }

    /// <summary>
    /// index is a position in the parallel group list, not a group's stepIndex; an out-of-range
    /// value throws.
    /// </summary>
    public List<ChemistEventStep> GetSimultantStepList(int index)
    {
        return this.chemistEventSimultant[index].stepList;
    }

    /// <summary>
    /// Returns the default value when no props are loaded or none has this index.
    /// </summary>
    public ChemistEventProps GetEventProps(string index)
    {
        if (chemistEventProps == null || chemistEventProps.Count == 0)
        {
            return default(ChemistEventProps);
        }

        return this.chemistEventProps.FirstOrDefault(x => x.eventPropsIndex == index);
    }

    /// <summary>
    /// Destroys a single spawned prop and removes its entry, so ClearProps will not touch it again;
    /// unknown indices are ignored.
    /// </summary>
    public void DeleteActiveProps(string index)
    {
        if (!this.activeEventProps.ContainsKey(index))
        {
            return;
        }

        UnityEngine.Object.Destroy(this.activeEventProps[index]);
        this.activeEventProps.Remove(index);
    }

    public bool IsDynamic { get { return this.isDynamicEvent; } }

    /// <summary>
    /// Reads the loaded event data, so an event must already be loaded. The checks run in order:
    /// today must be an active day, no step actor other than NONE may be sick, and the current time
    /// must fall in the window. For example, active days [Mon] on a Tuesday return false before the
    /// NPC checks.
    /// </summary>
    public bool IsEventReady
    {
        get
        {
            TimeEnum.DayID currentDay = TimeManager.GET_DAY_ID;

            if (!this.eventActiveDay.Contains(currentDay))
            {
                return false;
            }

            NPCEnum.NpcID stepActor = NPCEnum.NpcID.NONE;

            for (int stepIndex = 0; stepIndex < this.chemistEventSequence.Count; stepIndex++)
            {
                stepActor = this.chemistEventSequence[stepIndex].GetEventActor;
                if (stepActor != NPCEnum.NpcID.NONE)
                {
                    if (NPCManager.GET_NPC_DATA(stepActor).GetHealthData.isSick)
                    {
                        return false;
                    }
                }
            }

            if (!TimeManager.IsTimeInRange(this.eventStartTime, this.eventEndTime))
            {
                return false;
            }

            return true;
        }
    }

    //InControl

    public void InitController()
    {
        // Called from Awake: it takes the shared controller and registers this player with
        // ControllerManager.
        controller = ControllerManager.GET_CONTROLLER;
        ControllerManager.ASSIGN_CONTROLLER(this);
    }

    public void EnableController()
    {
        isActive = true;
    }

    public void DisableController()
    {
        isActive = false;
    }

    /// <summary>
    /// Needs both this player's flag and the global CONTROL_ACTIVE flag.
    /// </summary>
    public bool IsControllerActive => isActive && ControllerManager.CONTROL_ACTIVE;

    public ControllerEnum.ControlType GetControllerType => ControllerEnum.ControlType.EVENT;
    /// <summary>
    /// Cleared each time a step starts; while it is false, EventControl does not forward input to
    /// the step.
    /// </summary>
    public bool canInput;
    public bool inputSkip;

    /// <summary>
    /// Only the first registration of a chair is kept, so its original position survives repeated
    /// calls during the event.
    /// </summary>
    public void SetChairEvent(ChairObject chair , Vector3 posDefault)
    {
        if (!this.chairEventDict.ContainsKey(chair))
        {
            this.chairEventDict.Add(chair, posDefault);
        }
    }

    /// <summary>
    /// Moves every registered chair back to its stored position and empties the map for the next
    /// event.
    /// </summary>
    public void ClearChairEvent()
    {
        foreach(KeyValuePair<ChairObject, Vector3> kvp in this.chairEventDict)
        {
            kvp.Key.transform.position = kvp.Value;
        }
        this.chairEventDict.Clear();
    }
}
