/*
 * A trigger that moves the main character to a destination point when touched, either within the
 * current region or into another map region, behind a screen fade. A portal event tagged BEFORE
 * runs instead of the move, and one tagged AFTER runs once the character has arrived; both hide
 * the HUD and switch to event controls. The portal also registers where the companion dog should
 * appear on arrival.
 */
using GlobalEnum;
using UnityEngine;

public class AreaChangeTriggerObject : TriggerObject
{
    [SerializeField]
    private GameObject destPoint = null;
    [SerializeField]
    private Transform dogieDestPoint = null;
    [SerializeField]
    private FieldID areaID;
    [SerializeField]
    private PortalID portalID;
    [SerializeField]
    private MapRegion nextMapRegion;

    [SerializeField]
    private AudioEnum.SFXID leaveAreaSound = AudioEnum.SFXID.SFX_Object_ShopDoor_Close;

    // interior/exterior RegionevData/
    [SerializeField]
    private bool isFieldInterior = false;
    [SerializeField]
    private bool isFromFieldInterior = false;

    PlayerCharacter player;
    EventTriggerPortal eventTriggerPortal;

    /// <summary>
    /// The portal component is added at runtime and the dog destination is registered under this
    /// portalID, so dogieDestPoint must be assigned.
    /// </summary>
    private void Awake()
    {
        eventTriggerPortal = this.gameObject.AddComponent<EventTriggerPortal>();
        eventTriggerPortal.INIT(this.portalID);

        RegionDataManager.REGISTER(this.portalID, this.dogieDestPoint.transform.position);
    }

    protected override void Collide(MainCharacter _character)
    {
        // Touches are ignored during events, and a pending BEFORE event replaces the move
        // entirely.
        if (ChemistEventManager.ON_EVENT)
            return;

        // go to next event
        if (CheckEventBeforeEnter())
            return;

        // Only objects on the MainCharacter layer travel. The first such object is cast to
        // PlayerCharacter and cached as the player.
        if (_character.gameObject.layer != LayerMask.NameToLayer("MainCharacter"))
            return;

        if (player == null)
            player = (PlayerCharacter)_character;

        // Without a next region the move stays in the current region; the chosen method is handed
        // to the transition as its callback.
        if (nextMapRegion == MapRegion.NONE)
            UIManager.TRANSITION.Call(this.EnterNewArea, 0.15f, 0.3f, 1, true);
        else
            UIManager.TRANSITION.Call(this.ChangeRegion, 0.15f, 0.3f, 1, true);
    }

    void ChangeRegion()
    {
        // One-shot handler: AfterFadeOut removes itself when it runs.
        UIManager.TRANSITION.AfterFadeOut += AfterFadeOut;

        // Read before REFRESH_FIELD_ID, so this is the field ID from before the move.
        var curFieldID = RegionDataManager.GET_CURRENT_FIELD_ID;
        this.player.EnterArea(this.destPoint.transform.position, curFieldID);

        RegionDataManager.REFRESH_FIELD_ID(this.destPoint.transform.position);
        RegionDataManager.CHUNK_TEST(this.destPoint.transform.position);
        DogieManager.Instance.EnterNewArea(RegionDataManager.GET_PORTAL_DOGIE_DEST(this.portalID));

        // Interior destinations keep the current region.
        if (!this.isFieldInterior)
            RegionDataManager.SET_NEW_REGION(this.nextMapRegion);

        if (CheckEventAfterEnter() && UIManager.GAME_HUD != null)
            UIManager.GAME_HUD.GetAreaInfoHUD.Call(curFieldID);
    }

    void AfterFadeOut()
    {
        UIManager.TRANSITION.AfterFadeOut -= AfterFadeOut;
        var curFieldID = RegionDataManager.GET_CURRENT_FIELD_ID;

        // Reads the field ID after the move; the city map gets no area banner.
        if (UIManager.GAME_HUD != null && curFieldID != FieldID.MAP_CITY)
            UIManager.GAME_HUD.GetAreaInfoHUD.Call(curFieldID);
    }

    private void EnterNewArea()
    {
        // Subtracting the player's offset places the player's reference point on destPoint.
        this.player.SetPosition(this.destPoint.transform.position - (Vector3)player.OffsetPosition);
        RegionDataManager.REFRESH_FIELD_ID(this.destPoint.transform.position);

        var curFieldID = RegionDataManager.GET_CURRENT_FIELD_ID;

        if (UIManager.GAME_HUD != null && curFieldID != FieldID.MAP_CITY)
            UIManager.GAME_HUD.GetAreaInfoHUD.Call(curFieldID);

        this.CheckEventAfterEnter();

        Chemist_SFX.PLAY_SFX_UI(leaveAreaSound);
    }

    private bool CheckEventBeforeEnter()
    {
        if (eventTriggerPortal == null)
            return false;

        // The event tag selects the phase. A match hides the HUD, hands control to the event
        // system and starts the event.
        if (eventTriggerPortal.FindActiveEvent("BEFORE") != null)
        {
            UIManager.GAME_HUD.Hide();
            ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.EVENT);
            eventTriggerPortal.TriggerEvent();

            return true;
        }

        return false;
    }

    private bool CheckEventAfterEnter()
    {
        if (eventTriggerPortal == null)
            return false;

        if (eventTriggerPortal.FindActiveEvent("AFTER") != null)
        {
            UIManager.GAME_HUD.Hide();
            ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.EVENT);
            eventTriggerPortal.TriggerEvent();

            return true;
        }

        return false;
    }
}
