/*
 * Runs the world map screen: it collects map markers from the scene, shows quest, obstacle,
 * resource, fast-travel and exploit pins, and moves a cursor that snaps onto pins.
 * InitChemistCustomUI fills the marker lists once, and Call refreshes every pin, centres the map
 * on the player and sets Time.timeScale to 0 while the map is open. Navigate either moves the
 * cursor freely, scrolling the map near the edges, or steps off a snapped pin. Snapping fills
 * currentSelectedPin, which the X button reads to fast travel through a screen transition, allowed
 * only while the player is on the MAP_CITY field.
 */
using System.Collections.Generic;
using UnityEngine;

using InControl;

public class WorldMapUI : ChemistCustomUI
{
    Camera UICamera;

    PlayerTwoAxisAction analog;
    Vector3 modifyMove;
    Vector3 cursorModifyMove;
    Vector3 mapNormalPosition;

    /// <summary>
    /// Number of fixed pins (building, obstacle, fast travel, exploit) at the front of
    /// activePinList; quest pins are appended after this index and removed again by ClearQuestPin.
    /// </summary>
    int DEFAULT_ACTIVE_PIN_COUNT;
    readonly string BULLETIN_BOARD_PIN_ID = "QUEST_BULLETIN_BOARD";

    #region SERIALIZE FIELD
    [SerializeField] WorldMapPlayerPos playerLocation;
    [SerializeField] Transform worldMapContainer;
    [SerializeField] WorldMapCursor mapCursor;
    /// <summary>
    /// Seconds of input lock left after a snap; counted with unscaled time because the game is
    /// paused while the map is open.
    /// </summary>
    float snapDelay;

    [SerializeField] GameObject buildingPinContainer;
    [SerializeField] GameObject questPinContainer;
    [SerializeField] GameObject eventTriggerPinContainer;
    [SerializeField] GameObject fastTravelPinContainer;
    [SerializeField] GameObject resourcesPinContainer;
    [SerializeField] GameObject obstacleContainer;
    [SerializeField] GameObject exploitContainer;

    [SerializeField] GameObject cantTeleportHint;


    /// <summary>
    /// Every pin the cursor can snap to: the fixed pins first, then any quest pins added by
    /// SetQuestPin.
    /// </summary>
    List<MapMarker> activePinList;
    List<MapMarker> obstaclePinList;
    List<QuestMarker> questPinList;
    /// <summary>
    /// Pins under the cursor after a snap; pins stacked within 5 units of the hit pin are grouped
    /// here as well.
    /// </summary>
    List<MapMarker> currentSelectedPin;

    List<ResourceMarker> resourceMarkerList;
    List<ExploitMarker> exploitMarkerList;

    List<FastTravelMarker> fastTravelPinList;

    PlayerCharacter _player;

    [SerializeField] WorldMapSetting worldMapSetting;
    /// <summary>
    /// Destination field stored by GoToDestination so AfterFadeOut can show its area info.
    /// </summary>
    GlobalEnum.FieldID tempFieldID;
    #endregion

    #region SOUND
    [SerializeField] AudioEnum.SFXID errorSFX;
    [SerializeField] AudioEnum.SFXID iconSnapSFX;
    [SerializeField] AudioEnum.SFXID teleportSFX;
    #endregion
    [SerializeField] float teleportDelay;
    #region INIT
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        analog = ControllerManager.GET_CONTROLLER.Rotate;
        UICamera = GameObject.Find("UI_CAMERA").GetComponent<Camera>();
        activePinList = new List<MapMarker>();
        snapDelay = 0;

        // The true argument includes inactive markers, so hidden pins are still collected and can
        // be shown later.
        MapMarker[] temp1 = buildingPinContainer.GetComponentsInChildren<MapMarker>(true);
        for (int i = 0; i < temp1.Length; i++)
        {
            activePinList.Add(temp1[i]);
        }

        obstaclePinList = new List<MapMarker>();
        // Obstacle pins go into both lists: obstaclePinList for hiding by progression and
        // activePinList for snapping.
        MapMarker[] temp2 = obstacleContainer.GetComponentsInChildren<MapMarker>(true);
        for (int i = 0; i < temp2.Length; i++)
        {
            obstaclePinList.Add(temp2[i]);
            activePinList.Add(temp2[i]);
        }

        resourceMarkerList = new List<ResourceMarker>();
        // Resource markers are refreshed but never added to activePinList, so the cursor does not
        // snap to them.
        ResourceMarker[] temp3 = resourcesPinContainer.GetComponentsInChildren<ResourceMarker>(true);
        for (int i = 0; i < temp3.Length; i++)
        {
            resourceMarkerList.Add(temp3[i]);
        }

        fastTravelPinList = new List<FastTravelMarker>();
        FastTravelMarker[] temp4 = fastTravelPinContainer.GetComponentsInChildren<FastTravelMarker>(true);
        for (int i = 0; i < temp4.Length; i++)
        {
            fastTravelPinList.Add(temp4[i]);
            activePinList.Add(temp4[i]);
        }

        exploitMarkerList = new List<ExploitMarker>();
        ExploitMarker[] temp5 = exploitContainer.GetComponentsInChildren<ExploitMarker>(true);
        for(int i = 0; i < temp5.Length; i++)
        {
            exploitMarkerList.Add(temp5[i]);
            activePinList.Add(temp5[i]);
        }

        // Taken after the fixed pins and before any quest pin is added; ClearQuestPin trims
        // activePinList back to this length.
        DEFAULT_ACTIVE_PIN_COUNT = activePinList.Count;

        questPinList = new List<QuestMarker>();
        QuestMarker[] temp6 = questPinContainer.GetComponentsInChildren<QuestMarker>(true);
        for (int i = 0; i < temp6.Length; i++)
        {
            questPinList.Add(temp6[i]);
        }

        // Event trigger pins share questPinList with quest pins, so SetQuestPin looks up both by
        // name.
        QuestMarker[] temp7 = eventTriggerPinContainer.GetComponentsInChildren<QuestMarker>(true);
        for (int i = 0; i < temp7.Length; i++)
        {
            questPinList.Add(temp7[i]);
        }

        currentSelectedPin = new List<MapMarker>();
        // Language changes re-localize the info of pins in activePinList through OnLanguageChange.
        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLanguageChange;
    }
    #endregion
    #region 
    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        // SetPlayerPosition must run before SetMapPosition, which centres the map on the player
        // marker's position.
        SetMapCursorDefault();
        SetPlayerPosition();
        SetQuestPin();
        SetObstaclePin();
        SetResourceMarker();
        SetFastTravelPin();
        SetMapPosition();
        SetExploit();
        UIManager.CHEMIST_LEGEND.Set(worldMapLegendList);
        // Gameplay stays paused until OnCircleButtonPress or the fast-travel flow sets the time
        // scale back to 1.
        Time.timeScale = 0f;
    }

    void SetMapCursorDefault()
    {
        mapCursor.SetDefault();
        currentSelectedPin.Clear();
        cantTeleportHint.SetActive(false);
    }
    #endregion
    #region MAP POSITION 
    /// <summary>
    /// Places the player marker: its live position while on MAP_CITY, otherwise the pin named after
    /// the current interior field.
    /// </summary>
    void SetPlayerPosition()
    {
        if (_player == null)
        {
            _player = (PlayerCharacter)World.GET_PLAYER;
        }

        GlobalEnum.FieldID temp = RegionDataManager.GET_CURRENT_FIELD_ID;
        string _fieldID = temp.ToString();

        if (playerAtField)
        {
            playerLocation.SetPlayerPos();
            return;
        }

        // Interior field IDs map to a pin name by substring; if several match, the last matching
        // check wins. For example an ID containing "RANCH" becomes "RANCH_MAP".
        if (_fieldID.Contains("TAVERN"))
        {
            _fieldID = "TAVERN_MAP";
        }
        if (_fieldID.Contains("HOUSE07"))
        {
            _fieldID = "HOUSE07_MAP";
        }
        if (_fieldID.Contains("CARPENTER"))
        {
            _fieldID = "CARPENTER_MAP";
        }
        if (_fieldID.Contains("FISH_SHOP"))
        {
            _fieldID = "FISH_SHOP_MAP";
        }
        if (_fieldID.Contains("RANCH"))
        {
            _fieldID = "RANCH_MAP";
        }
        if (_fieldID.Contains("TOWN_HALL"))
        {
            _fieldID = "TOWN_HALL_MAP";
        }

        MapMarker temp2 = activePinList.Find(_pin => _pin.name == _fieldID);

        // If no pin has that name, the player marker keeps its previous position.
        if (temp2 != null)
        {
            playerLocation.ForcePlayerPos(temp2.transform.localPosition);
            return;
        }
    }

    /// <summary>
    /// Centres the map on the player by offsetting the container by the negated player position,
    /// clamped per axis. E.g. player at (300, -100) gives a container at (-300, 100) before
    /// clamping to MIN/MAX.
    /// </summary>
    void SetMapPosition()
    {
        Vector3 temp1 = StaticParameter.VECTOR_ZERO;
        Vector3 playerPos = playerLocation.transform.localPosition;
        playerPos.z = -1;
        temp1.x = -1 * playerPos.x;
        temp1.y = -1 * playerPos.y;

        temp1.z = -5;
        if (temp1.x < worldMapSetting.MIN_X)
        {
            temp1.x = worldMapSetting.MIN_X;
        }
        if (temp1.x > worldMapSetting.MAX_X)
        {
            temp1.x = worldMapSetting.MAX_X;
        }
        if (temp1.y < worldMapSetting.MIN_Y)
        {
            temp1.y = worldMapSetting.MIN_Y;
        }
        if (temp1.y > worldMapSetting.MAX_Y)
        {
            temp1.y = worldMapSetting.MAX_Y;
        }
        worldMapContainer.localPosition = temp1;
        // The cursor starts on the player marker, with z set to -1.
        mapCursor.transform.localPosition = playerPos;
    }

    /// <summary>
    /// Rebuilds quest pins: earlier quest pins are cleared, then pins are added for each received
    /// quest and for bulletin news.
    /// </summary>
    void SetQuestPin()
    {
        ClearQuestPin();
        List<QuestData> receivedQuestList = QuestDataManager.GET_RECEIVED_QUEST;
        QuestData forMarkerQuest = null;

        for (int i = 0; i < receivedQuestList.Count; i++)
        {
            forMarkerQuest = receivedQuestList[i];
            // For event requirements, each event not yet triggered marks the pin named after each
            // of its triggers' area, door or portal; Find takes only the first pin with that name.
            if (forMarkerQuest.GetQuestRequirement is QuestEventRequirement)
            {
                List<QuestEventRequirement_List> targetEventList = ((QuestEventRequirement)forMarkerQuest.GetQuestRequirement).TARGET_EVENT_TRIGGERED;
                for (int j = 0; j < targetEventList.Count; j++)
                {
                    if (!targetEventList[j].triggered)
                    {
                        ChemistEventSO temp = ChemistEventManager.GET_EVENT_BY_ID(targetEventList[j].GetEventID);
                        foreach (ChemistEventTriggerStacking trigger in temp.chemistEventTrigger)
                        {
                            switch (trigger.GetTriggerType)
                            {
                                case GlobalEnum.TriggerType.AREA:
                                    AddQuestToActiveList(questPinList.Find(x => x.name == trigger.GetTriggerPos.ToString()), forMarkerQuest.GetQuestType, forMarkerQuest.GetQuestName);
                                    break;
                                case GlobalEnum.TriggerType.DOOR:
                                    AddQuestToActiveList(questPinList.Find(x => x.name == trigger.GetTriggerDoor.ToString()), forMarkerQuest.GetQuestType, forMarkerQuest.GetQuestName);
                                    break;
                                case GlobalEnum.TriggerType.PORTAL:
                                    AddQuestToActiveList(questPinList.Find(x => x.name == trigger.GetTriggerPortal.ToString()), forMarkerQuest.GetQuestType, forMarkerQuest.GetQuestName);
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Other quests mark every pin whose name equals the quest ID.
                AddQuestToActiveList(questPinList.FindAll(x => x.name == forMarkerQuest.GetQuestID), forMarkerQuest.GetQuestType, forMarkerQuest.GetQuestName);
            }
        }

        if (ChemistEventManager.HAVE_BULLETIN_NEWS)
        {
            List<QuestMarker> temp = questPinList.FindAll(x => x.name == BULLETIN_BOARD_PIN_ID);
            for (int i = 0; i < temp.Count; i++)
            {
                // Bulletin pins use the NPC type and the default empty string for the last
                // argument.
                AddQuestToActiveList(temp[i], QuestEnum.QuestType.NPC);
            }
        }
    }

    /// <summary>
    /// Hides the first N obstacle pins, N being the map progression level, and shows the rest. E.g.
    /// level 2 with 5 obstacles hides indices 0 and 1 and shows 2 to 4; order follows the hierarchy
    /// order from GetComponentsInChildren.
    /// </summary>
    void SetObstaclePin()
    {
        int mapProgressionLevel = ChemistUpgradeManager.GET_MAP_PROGRESSION_LEVEL;

        for (int i = 0; i < obstaclePinList.Count; i++)
        {
            if (i < mapProgressionLevel)
            {
                obstaclePinList[i].Hide();
            }
            else
            {
                obstaclePinList[i].Show();
            }
        }
    }

    void SetResourceMarker()
    {
        for(int i = 0; i < resourceMarkerList.Count; i++)
        {
            resourceMarkerList[i].Refresh();
        }
    }

    void SetFastTravelPin()
    {
        for(int i = 0; i < fastTravelPinList.Count; i++)
        {
            fastTravelPinList[i].Refresh();
        }
    }

    void SetExploit()
    {
        for(int i = 0; i < exploitMarkerList.Count; i++)
        {
            exploitMarkerList[i].Refresh();
        }
    }

    /// <summary>
    /// Refreshes the same three marker groups as SetResourceMarker, SetFastTravelPin and SetExploit
    /// together.
    /// </summary>
    void RefreshMap()
    {
        for(int i = 0; i < resourceMarkerList.Count; i++)
        {
            resourceMarkerList[i].Refresh();
        }
        for(int i = 0; i < fastTravelPinList.Count; i++)
        {
            fastTravelPinList[i].Refresh();
        }
        for(int i = 0; i < exploitMarkerList.Count; i++)
        {
            exploitMarkerList[i].Refresh();
        }
    }
    #endregion
    #region QUEST PIN
    void ClearQuestPin()
    {
        MapMarker temp;
        // Walks backwards so removals do not shift the indices still to visit; pins below
        // DEFAULT_ACTIVE_PIN_COUNT are never touched.
        for (int i = activePinList.Count - 1; i >= DEFAULT_ACTIVE_PIN_COUNT; i--)
        {
            temp = activePinList[i];
            temp.gameObject.SetActive(false);
            activePinList.Remove(temp);
        }
    }

    void AddQuestToActiveList(QuestMarker _marker, QuestEnum.QuestType _type, string _questID = "")
    {
        // A null marker, from a Find with no match, is skipped.
        if (_marker == null)
        {
            return;
        }

        _marker.SetQuestMarker(_type, _questID);
        activePinList.Add(_marker);
    }

    void AddQuestToActiveList(List<QuestMarker> _marker, QuestEnum.QuestType _type, string _questID = "")
    {
        if (_marker == null)
        {
            return;
        }

        // An empty list from FindAll adds nothing.
        for (int i = 0; i < _marker.Count; i++)
        {
            _marker[i].SetQuestMarker(_type, _questID);
            activePinList.Add(_marker[i]);
        }
    }
    #endregion

    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();
        playerLocation.UpdatePlayerPos();
        mapCursor.MapCursorUpdate();
    }

    #region CONTROLLER
    /// <summary>
    /// Input is ignored while the snap delay runs down, so the cursor stays on a freshly snapped
    /// pin for 0.2 seconds.
    /// </summary>
    public override void Navigate(int _x, int _y)
    {
        if (snapDelay > 0f)
        {
            snapDelay -= Time.unscaledDeltaTime;
            return;
        }

        if (!mapCursor.onSnap)
        {
            MoveCursor();
        }
        else
        {
            MoveFromSnappingPin();
        }
    }

    public override void OnXButtonPress()
    {
        if (currentSelectedPin.Count <= 0)
        {
            return;
        }

        // The first fast-travel marker among the selected pins is the destination; with none, the
        // button does nothing.
        FastTravelMarker tempTarget = null;
        for (int i = 0; i < currentSelectedPin.Count; i++)
        {
            if (currentSelectedPin[i] is FastTravelMarker)
            {
                tempTarget = (FastTravelMarker)currentSelectedPin[i];
                break;
            }
        }

        if (tempTarget != null)
        {
            if (playerAtField)
            {
                // Time is resumed and control disabled before the HUD hides; the transition then
                // calls GoToDestination and afterwards AfterFadeOut.
                DisableControl();
                Time.timeScale = 1f;
                UIManager.GAME_HUD.Hide(delegate {

                    UIManager.TRANSITION.AfterFadeOut += AfterFadeOut;
                    UIManager.TRANSITION.Call(GoToDestination, 0.3f, 0.3f, teleportDelay, true);
                });
                return;
            }
            // Off the MAP_CITY field, fast travel is refused with the error sound.
            Chemist_SFX.PLAY_SFX_UI(errorSFX);
        }
    }

    void GoToDestination()
    {

        // Finds the destination again from the selection, which must still hold the fast-travel
        // marker when the transition calls back.
        FastTravelMarker tempTarget = (FastTravelMarker)currentSelectedPin.Find(_marker => _marker is FastTravelMarker);
        Vector3 pos = WorldMapManager.GET_FAST_TRAVEL_POSITION(tempTarget.GetFastTravelID);
        _player = (PlayerCharacter)World.GET_PLAYER;
        currentSelectedPin.Clear();
        mapCursor.SetDefault();
        cantTeleportHint.SetActive(false);

        if (_player != null)
        {
            _player.SetPosition(pos);
        }

        // Fields not listed below keep the CITY region; e.g. FOREST_FIELD_2 gives FOREST.
        GlobalEnum.MapRegion region = GlobalEnum.MapRegion.CITY;
        switch (tempTarget.GetFieldID)
        {
            case GlobalEnum.FieldID.GENERAL_FIELD_1:
            case GlobalEnum.FieldID.GENERAL_FIELD_2:
                region = GlobalEnum.MapRegion.PLAINS;
                break;
            case GlobalEnum.FieldID.FOREST_FIELD_1:
            case GlobalEnum.FieldID.FOREST_FIELD_2:
                region = GlobalEnum.MapRegion.FOREST;
                break;
            case GlobalEnum.FieldID.DESERT_FIELD_1:
            case GlobalEnum.FieldID.DESERT_FIELD_2:
                region = GlobalEnum.MapRegion.DESERT;
                break;
            case GlobalEnum.FieldID.SNOW_FIELD_1:
            case GlobalEnum.FieldID.SNOW_FIELD_2:
                region = GlobalEnum.MapRegion.SNOW;
                break;
        }
        tempFieldID = tempTarget.GetFieldID;
        Time.timeScale = 1f;
        // The map is moved off screen here and closed later in AfterFadeOut.
        transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;

        // The weather switches from the currently selected region to the destination's region.
        WeatherManager.CHANGE_WEATHER_REGION(RegionDataManager.SelectedMapRegion, region);
        Chemist_SFX.PLAY_SFX_UI(teleportSFX);
        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FAST_TRAVEL, 1);
        RegionDataManager.RESET_CHUNK();
        RegionDataManager.REFRESH_FIELD_ID(pos);

        DogieManager.Instance.SHOW_DOGIE(pos);
    }

    void AfterFadeOut()
    {
        if (UIManager.GAME_HUD != null)
        {
            UIManager.GAME_HUD.Show();
            UIManager.GAME_HUD.GetAreaInfoHUD.Call(tempFieldID);
        }
        // Closes the map once the transition has finished.
        OnCircleButtonPress();
    }

    public override void OnCircleButtonPress()
    {
        // Undoes the pause set in Call before the base close logic runs.
        Time.timeScale = 1f;
        base.OnCircleButtonPress();
    }

    public override void OnSelectButtonPress()
    {
        OnCircleButtonPress();
    }

    /// <summary>
    /// Scrolls the container opposite to the given step, clamped so it stays within MIN/MAX. E.g.
    /// MIN_X = -500, container x = -490, _x = 20: the move -20 would reach -510, so it becomes -10
    /// and the container stops at -500.
    /// </summary>
    void MoveMap(float _x, float _y)
    {
        Vector3 centerMove = new Vector3(-_x, -_y, 0);
        if (_x != 0)
        {
            if (worldMapContainer.localPosition.x + centerMove.x <= worldMapSetting.MIN_X)
            {
                centerMove.x = worldMapSetting.MIN_X - worldMapContainer.localPosition.x;
            }
            if (worldMapContainer.localPosition.x + centerMove.x >= worldMapSetting.MAX_X)
            {
                centerMove.x = worldMapSetting.MAX_X - worldMapContainer.localPosition.x;
            }
        }
        else
        {
            centerMove.x = 0;
        }

        if (_y != 0)
        {
            if (worldMapContainer.localPosition.y + centerMove.y <= worldMapSetting.MIN_Y)
            {
                centerMove.y = worldMapSetting.MIN_Y - worldMapContainer.localPosition.y;
            }
            if (worldMapContainer.localPosition.y + centerMove.y >= worldMapSetting.MAX_Y)
            {
                centerMove.y = worldMapSetting.MAX_Y - worldMapContainer.localPosition.y;
            }
        }
        else
        {
            centerMove.y = 0;
        }

        worldMapContainer.localPosition += centerMove;
    }

    void MoveCursor()
    {
        Vector3 normalCurPos = mapCursor.transform.localPosition;
        Vector3 normalWMPos;
        // No dead zone is applied here; any nonzero stick value moves the cursor.
        float analogX = analog.Vector.x;
        float analogY = analog.Vector.y;
        bool moveMapX = false;
        bool moveMapY = false;
        if (analogX == 0 && analogY == 0)
        {
            return;
        }

        modifyMove.x = worldMapSetting.MAP_MOVE_SPEED * analogX;
        modifyMove.y = worldMapSetting.MAP_MOVE_SPEED * analogY;

        normalCurPos += modifyMove;
        // The cursor is kept at z = -50 while it moves.
        normalCurPos.z = -50;

        if (normalCurPos.x <= worldMapSetting.MIN_CURSOR_X)
        {
            normalCurPos.x = worldMapSetting.MIN_CURSOR_X;
        }
        if (normalCurPos.x >= worldMapSetting.MAX_CURSOR_X)
        {
            normalCurPos.x = worldMapSetting.MAX_CURSOR_X;
        }
        if (normalCurPos.y <= worldMapSetting.MIN_CURSOR_Y)
        {
            normalCurPos.y = worldMapSetting.MIN_CURSOR_Y;
        }
        if (normalCurPos.y >= worldMapSetting.MAX_CURSOR_Y)
        {
            normalCurPos.y = worldMapSetting.MAX_CURSOR_Y;
        }

        mapCursor.transform.localPosition = normalCurPos;
        // Cursor plus container position gives the cursor's place on screen; past an OFFSET edge,
        // in the direction of travel, the map scrolls by the same step.
        normalWMPos = worldMapContainer.localPosition;

        if((analogX < 0 && normalCurPos.x + normalWMPos.x <= worldMapSetting.OFFSET_MIN_X) 
            || (analogX > 0 && normalCurPos.x + normalWMPos.x >= worldMapSetting.OFFSET_MAX_X))
        {
            moveMapX = true;
        }
        if((analogY < 0 && normalCurPos.y + normalWMPos.y <= worldMapSetting.OFFSET_MIN_Y) 
            || (analogY > 0 && normalCurPos.y + normalWMPos.y >= worldMapSetting.OFFSET_MAX_Y))
        {
            moveMapY = true;
        }

        if (moveMapX)
        {
            MoveMap(modifyMove.x, 0);
        }
        if (moveMapY)
        {
            MoveMap(0, modifyMove.y);
        }

        // Snapping is tried only while nothing is selected.
        if (currentSelectedPin.Count <= 0)
        {
            SnapToIcon();
        }
    }

    /// <summary>
    /// Steps the cursor just past the snapped pin's edge in the direction of input and clears the
    /// selection. E.g. pin at x = 100, width 40, analogX = 1, speed 10: the cursor lands at 100 +
    /// 20 + 10 = 130.
    /// </summary>
    void MoveFromSnappingPin()
    {
        MapMarker target = mapCursor.GetPin;
        Vector3 targetPos = target.transform.localPosition;
        Vector2 targetSize = target.GetMarkerSize;
        float analogX = analog.Vector.x;
        float analogY = analog.Vector.y;
        Vector3 normalCurPos = targetPos;
        // A 0.2 dead zone stops small stick drift from leaving the snap.
        if (analogX > -0.2f && analogX < 0.2f)
        {
            analogX = 0;
        }
        if (analogY > -0.2f && analogY < 0.2f)
        {
            analogY = 0;
        }

        if (analogX == 0 && analogY == 0)
        {
            return;
        }

        // An axis with no input keeps the pin's coordinate.
        if (analogX < 0)
        {
            normalCurPos.x = targetPos.x - targetSize.x / 2 + (worldMapSetting.MAP_MOVE_SPEED * analogX);
        }
        else if (analogX > 0)
        {
            normalCurPos.x = targetPos.x + targetSize.x / 2 + (worldMapSetting.MAP_MOVE_SPEED * analogX);
        }

        if (analogY < 0)
        {
            normalCurPos.y = targetPos.y - targetSize.y / 2 + (worldMapSetting.MAP_MOVE_SPEED * analogY);
        }
        else if (analogY > 0)
        {
            normalCurPos.y = targetPos.y + targetSize.y / 2 + (worldMapSetting.MAP_MOVE_SPEED * analogY);
        }
        mapCursor.transform.localPosition = normalCurPos;
        mapCursor.SetDefault();
        snapDelay = 0;

        for (int i = 0; i < currentSelectedPin.Count; i++)
        {
            currentSelectedPin[i].OnSnapExit();
        }
        currentSelectedPin.Clear();
        cantTeleportHint.SetActive(false);

        Vector3 tempCurPos = mapCursor.transform.localPosition;
        Vector3 tempMapPos = worldMapContainer.localPosition;
        float tempModifyX = 0;
        float tempModifyY = 0;

        // Here MoveMap gets the stick values themselves, not values scaled by MAP_MOVE_SPEED.
        if ((analogX < 0 && tempCurPos.x + tempMapPos.x <= worldMapSetting.OFFSET_MIN_X) 
            || (analogX > 0 && tempCurPos.x + tempMapPos.x >= worldMapSetting.OFFSET_MAX_X))
        {
            tempModifyX = analogX;
        }
        if ((analogY < 0 && tempCurPos.y + tempMapPos.y <= worldMapSetting.OFFSET_MIN_Y) 
            || (analogY > 0 && tempCurPos.y + tempMapPos.y >= worldMapSetting.OFFSET_MAX_Y))
        {
            tempModifyY = analogY;
        }
        MoveMap(tempModifyX, tempModifyY);
    }

    void SnapToIcon()
    {
        currentSelectedPin.Clear();
        Vector3 normalCurPos = mapCursor.transform.localPosition;
        Vector3 normalMarkerPos = StaticParameter.VECTOR_ZERO;
        Vector3 normalWMPos = worldMapContainer.localPosition;

        // Only the first pin in list order that collides with the cursor is considered; if it lies
        // outside the NORMALIZE viewport range, nothing is selected.
        for (int i = 0; i < activePinList.Count; i++)
        {
            if (activePinList[i].CollideWithPin(normalCurPos))
            {
                // Viewport coordinates run from 0 to 1 across the UI camera, so pins scrolled out
                // of the visible area cannot be selected.
                Vector3 pos = UICamera.WorldToViewportPoint(activePinList[i].transform.position);

                if (pos.x >= worldMapSetting.NORMALIZE_MIN_X && pos.x <= worldMapSetting.NORMALIZE_MAX_X && pos.y >= worldMapSetting.NORMALIZE_MIN_Y && pos.y <= worldMapSetting.NORMALIZE_MAX_Y)
                {
                    currentSelectedPin.Add(activePinList[i]);
                }
                break;
            }
        }

        if (currentSelectedPin.Count > 0)
        {
            if (!mapCursor.onSnap)
            {
                snapDelay = 0.2f;
                float offsetX = 0;
                float offsetY = 0;
                normalMarkerPos = currentSelectedPin[0].transform.localPosition;

                for (int i = 0; i < activePinList.Count; i++)
                {
                    // Gathers pins stacked within 5 units of the hit pin; Contains keeps the hit
                    // pin from being added twice.
                    if (Vector3.Distance(activePinList[i].transform.localPosition, normalMarkerPos) <= 5f && !currentSelectedPin.Contains(activePinList[i]))
                    {
                        currentSelectedPin.Add(activePinList[i]);
                    }
                }

                mapCursor.Snap(currentSelectedPin);
                normalCurPos = mapCursor.transform.localPosition;
                // Screen extents of the cursor's info panel after Snap, compared against the
                // OFFSET edges.
                float tempMinWidthPos = normalCurPos.x + (normalWMPos.x - mapCursor.GetInfoMinWidth);
                float tempMaxWidthPos = normalCurPos.x + (normalWMPos.x + mapCursor.GetInfoMaxWidth);
                float tempHeighPos = normalCurPos.y + (normalWMPos.y + mapCursor.GetInfoHeight);
                if (tempMinWidthPos <= worldMapSetting.OFFSET_MIN_X)
                {
                    offsetX = 0 - Mathf.Abs(worldMapSetting.OFFSET_MIN_X - tempMinWidthPos);
                }
                if (tempMaxWidthPos >= worldMapSetting.OFFSET_MAX_X)
                {
                    // A right overflow replaces a left one. E.g. OFFSET_MAX_X = 400 and a right
                    // edge at 430 give offsetX = 30, so MoveMap shifts the container by -30 to
                    // bring the panel on screen.
                    offsetX = 0 + Mathf.Abs(worldMapSetting.OFFSET_MAX_X - tempMaxWidthPos);
                }
                // Only the top edge is checked vertically.
                if (tempHeighPos >= worldMapSetting.OFFSET_MAX_Y)
                {
                    offsetY = 0 + Mathf.Abs(worldMapSetting.OFFSET_MAX_Y - tempHeighPos);
                }

                for (int i = 0; i < currentSelectedPin.Count; i++)
                {
                    currentSelectedPin[i].OnSnapEnter();
                }

                CheckSelectedFastTravelPin();
                MoveMap(offsetX, offsetY);
                Chemist_SFX.PLAY_SFX_UI(iconSnapSFX);
            }
        }
        else
        {
            mapCursor.SetDefault();
        }

    }

    /// <summary>
    /// Shows the can't-teleport hint and sets the marker's enable flag, both from whether the
    /// player is on MAP_CITY.
    /// </summary>
    void CheckSelectedFastTravelPin()
    {
        MapMarker tempMarker = currentSelectedPin.Find(_marker => _marker is FastTravelMarker);

        if (tempMarker != null)
        {
            cantTeleportHint.SetActive(!playerAtField);
            tempMarker.enable = playerAtField;
        }
    }

    void OnLanguageChange()
    {
        // Only pins in activePinList are re-localized, which includes any quest pins added at the
        // time.
        for (int i = 0; i < activePinList.Count; i++)
        {
            activePinList[i].RefreshMarkerInfo();
        }
    }
    #endregion

    #region MISC
    /// <summary>
    /// True only on the MAP_CITY field; this gates fast travel and the use of the player's live map
    /// position.
    /// </summary>
    bool playerAtField
    {
        get
        {
            return RegionDataManager.GET_CURRENT_FIELD_ID == GlobalEnum.FieldID.MAP_CITY;
        }
    }
    #endregion


    /// <summary>
    /// Legend entries passed to the legend UI each time the map is called.
    /// </summary>
    [SerializeField] List<ControllerEnum.LegendID> worldMapLegendList;
}
