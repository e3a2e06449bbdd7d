/*
 * Drives a scrolling minimap: it shifts a world-map container opposite to the player, shows quest
 * markers for received quests, and points a fixed pool of arrows at the current target quest's
 * markers. In Awake it gathers every marker component under the container objects, inactive ones
 * included, and subscribes to quest, world-map, upgrade and time events. Quest events rebuild the
 * markers through UpdateQuest, which hides everything and then re-shows it. The target-marker list
 * and the arrow list are filled in step, so index i of one belongs to index i of the other.
 * MiniMapUpdate must be called from outside to move the map and the arrows.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniMap : MonoBehaviour
{
    /// <summary>
    /// World units per map unit. For example, a player at (100, 40) puts the container at (-5, -2).
    /// </summary>
    private const float MAP_SCALE = 20;
	[SerializeField] private Transform worldMapContainer = null;
	[SerializeField] private Transform playerDummyPos = null;
	[SerializeField] private List<MiniMapQuestArrow> questArrowList = null;
	[SerializeField] private float minimapDiameter;
	[SerializeField] private float questArrowDist;

	[SerializeField] private Cynobex.SpritedowAnimator.SpriteAnimator newQuestHintAnim = null;
	[SerializeField] private Cynobex.SpritedowAnimator.SpriteAnimator targetFoundFX = null;
	[SerializeField] private SpriteRenderer miniMapBrightFX = null;
	private Vector3 playerPos;

	//MARKER CONTAINTER//
	[SerializeField] private GameObject questMarkerContainer = null;
	[SerializeField] private GameObject eventTriggerContainer = null;
	[SerializeField] private GameObject fastTravelMarkerContainer = null;
	[SerializeField] private GameObject obstacleMarkerContainer = null;
	[SerializeField] private GameObject resourceContainer = null;
	[SerializeField] private GameObject exploitMarkerContainer = null;

	[SerializeField] private GameObject miniMapLight = null;
	[SerializeField] private GameObject miniMapLid = null;
	private List<MiniMapQuest> miniMapQuestList;
	private List<MiniMapFastTravel> miniMapFastTravelList;
	private List<MiniMapMarker> miniMapObstacleList;
	/// <summary>
	/// Quest markers that currently have an arrow. It never holds more entries than questArrowList,
	/// so UpdateQuestArrow can index both lists with the same i.
	/// </summary>
	private List<MiniMapQuest> targetMarkerList;
	private List<ResourceMarker> resourceList;
	private List<ExploitMarker> exploitMarkerList;

	[SerializeField] private GameObject arrowContainer = null;

	[SerializeField] private AudioEnum.SFXID minimapUpdateSFX;
	[SerializeField] private AudioEnum.SFXID targetFoundSFX;
	[SerializeField] private AudioEnum.SFXID materialFoundSFX;

	private void Awake()
	{
        miniMapQuestList = new List<MiniMapQuest>();
        miniMapFastTravelList = new List<MiniMapFastTravel>();
		miniMapObstacleList = new List<MiniMapMarker>();
        resourceList = new List<ResourceMarker>();
        exploitMarkerList = new List<ExploitMarker>();

        targetMarkerList = new List<MiniMapQuest>();

        // Markers under the quest container and under the event-trigger container are merged into
        // one list, so a single name lookup searches both.
        MiniMapQuest[] _qm = questMarkerContainer.GetComponentsInChildren<MiniMapQuest>(true);
        for(int i = 0; i < _qm.Length; i++)
        {
            miniMapQuestList.Add(_qm[i]);
        }

		MiniMapQuest[] _te = eventTriggerContainer.GetComponentsInChildren<MiniMapQuest>(true);
		for(int i = 0; i < _te.Length; i++)
		{
			miniMapQuestList.Add(_te[i]);
		}

		MiniMapFastTravel[] _ff = fastTravelMarkerContainer.GetComponentsInChildren<MiniMapFastTravel>(true);
		for(int i = 0; i < _ff.Length; i++)
		{
			miniMapFastTravelList.Add(_ff[i]);
		}

		MiniMapMarker[] _mm = obstacleMarkerContainer.GetComponentsInChildren<MiniMapMarker>(true);
        for (int i = 0; i < _mm.Length; i++)
        {
			miniMapObstacleList.Add(_mm[i]);
		}

        ResourceMarker[] _rm = resourceContainer.GetComponentsInChildren<ResourceMarker>(true);
        for (int i = 0; i < _rm.Length; i++)
        {
            resourceList.Add(_rm[i]);
        }

        ExploitMarker[] _em = exploitMarkerContainer.GetComponentsInChildren<ExploitMarker>(true);
        for (int i = 0; i < _em.Length; i++)
        {
            exploitMarkerList.Add(_em[i]);
        }

        QuestDataManager.OnQuestAdded += OnQuestUpdate;
		QuestDataManager.OnQuestUpdate += OnQuestUpdate;
		QuestDataManager.OnQuestComplete += OnQuestUpdate;
		QuestDataManager.OnTargetQuestChange += OnTargetQuestChange;

		WorldMapManager.OnFastTravelPointUpdate += RefreshMiniMap;
        WorldMapManager.OnResourcesPointUpdate += RefreshMiniMap;
        WorldMapManager.OnMapObstacleUpdate += RefreshMiniMap;
		WorldMapManager.OnMaterialDiscover += OnMaterialDiscover;

		ChemistUpgradeManager.OnUpgradeComplete += RefreshMiniMap;

		TimeManager.OnDayStateChange += OnDayStateChange;
    }
    #region MINIMAP MANAGEMENT
    public void MiniMapUpdate()
    {
        if (World.GET_PLAYER != null)
        {
            Vector3 _newContainerPos = StaticParameter.VECTOR_ZERO;
            playerPos = World.GET_PLAYER.POSITION;
            _newContainerPos.x = playerPos.x / -MAP_SCALE;
            _newContainerPos.y = -playerPos.y / MAP_SCALE;
			// The fixed z of -1 keeps the map layer at one depth while only x and y scroll.
			_newContainerPos.z = -1;

			worldMapContainer.localPosition = _newContainerPos;

            UpdateQuestArrow();
		}
	}

	private void UpdateQuestArrow()
	{
		if(targetMarkerList.Count <= 0) return;
            for(int i = 0; i < targetMarkerList.Count; i++)
            {
                // These are world-space transform positions, compared against the player dummy on
                // the map itself.
                Vector3 _target = targetMarkerList[i].transform.position;
                if (Vector3.Distance(_target, playerDummyPos.position) > questArrowDist)
                {
					Vector3 _v3 = (_target) - playerDummyPos.position;
                    // Atan2 returns the direction to the target. For an offset of (3, 4) this is
                    // about 53.13°, which gives (0.6, 0.8), and the arrow is placed at that unit
                    // direction times minimapDiameter on the rim.
                    float ang = Mathf.Atan2(_v3.y, _v3.x) * Mathf.Rad2Deg % 360;
                    float _x = Mathf.Cos(ang * Mathf.Deg2Rad);
                    float _y = Mathf.Sin(ang * Mathf.Deg2Rad);

                    targetMarkerList[i].isNearby = false;
                    questArrowList[i].transform.rotation = Quaternion.AngleAxis(ang, Vector3.forward);
                    questArrowList[i].transform.localPosition = new Vector3(_x, _y) * minimapDiameter;
                }
                else
                {
                    // The effect and sound fire only when a marker changes from not nearby to
                    // nearby. A marker that has never been set also counts as not nearby, so it
                    // fires on its first approach.
                    if(targetMarkerList[i].isNearby == false)
                    {
                        targetMarkerList[i].isNearby = true;
						targetFoundFX.transform.position = targetMarkerList[i].transform.position;
						targetFoundFX.PlayStartingAtFrame(0, true, false, Cynobex.SpritedowAnimator.LoopType.repeat);

						Chemist_SFX.PLAY_SFX_UI(targetFoundSFX);
					}

					// A nearby target's arrow is moved off screen rather than hidden, so it stays
					// shown and counted as active.
					questArrowList[i].transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
                }
            }
	}

	public void SetTargetQuestNavigate()
	{
		QuestData _td = QuestDataManager.GET_TARGET_QUEST;
        // When there is no target quest, every arrow is hidden and the method returns without
        // touching markers.
        if(_td == null)
        {
            for(int i = 0; i < questArrowList.Count; i++)
            {
                questArrowList[i].Hide();
			}
			return;
        }

        // First every quest marker's area highlight is cleared, then the target list is emptied
        // and the arrows are hidden, so that only the current target's markers get highlight and
        // arrows.
        ResetQuestMarker();

        targetMarkerList.Clear();
		ResetTargetQuestArrow();

        int _questArrowCounter = 0;
        QuestEnum.QuestType _questType = _td.GetQuestType;

		if (_td.GetQuestRequirement is QuestEventRequirement)
        {
            List<QuestEventRequirement_List> _rl = ((QuestEventRequirement)_td.GetQuestRequirement).TARGET_EVENT_TRIGGERED;

            for(int i = 0; i < _rl.Count; i++)
            {
                // Only events that are not yet triggered are pointed at. Each trigger's marker ID
                // comes from its position, door or portal value, depending on the trigger type.
                if (_rl[i].triggered == false)
                {
                    foreach(ChemistEventTriggerStacking _trigger in ChemistEventManager.GET_EVENT_BY_ID(_rl[i].GetEventID).chemistEventTrigger)
                    {
						string _targetID = "";
						switch (_trigger.GetTriggerType)
						{
							case GlobalEnum.TriggerType.AREA:
								_targetID = _trigger.GetTriggerPos.ToString();
								break;
							case GlobalEnum.TriggerType.DOOR:
								_targetID = _trigger.GetTriggerDoor.ToString();
								break;
							case GlobalEnum.TriggerType.PORTAL:
								_targetID = _trigger.GetTriggerPortal.ToString();
								break;
						}


						MiniMapQuest _target = (MiniMapQuest)FindMarker(_targetID);
						if (_target != null)
						{
							// Every matching marker gets its area highlight, but only as many
							// markers as there are arrows are added to the target list and get an
							// arrow. The counter stops both lists from getting out of step.
							_target.isTarget = true;
							if (_questArrowCounter < questArrowList.Count)
							{
								targetMarkerList.Add(_target);

								questArrowList[_questArrowCounter].Show();
								_questArrowCounter++;
							}
						}
					}
                }
            }
        }
        else
        {
			// A quest without event requirements is matched to every marker named after its quest
			// ID, and each such marker gets its icon set as well.
			List<MiniMapQuest> _lq = FindQuestMarkerList(_td.GetQuestID);
			if (_lq != null)
			{
				for(int i=0; i < _lq.Count; i++)
                {
					_lq[i].isTarget = true;
					_lq[i].SetQuestIcon(_questType);
					if (_questArrowCounter < questArrowList.Count)
					{
						targetMarkerList.Add(_lq[i]);

						questArrowList[_questArrowCounter].Show();
						_questArrowCounter++;
					}
				}
			}
		}
	}

	private void ResetTargetQuestArrow()
	{
		for(int i = 0; i < questArrowList.Count; i++)
		{
			questArrowList[i].Hide();
		}
	}
    private void ResetQuestMarker()
    {
        for(int i = 0; i < miniMapQuestList.Count; i++)
        {
            miniMapQuestList[i].isTarget = false;
        }
    }
	#endregion
    #region MINIMAP UPDATE
    private void OnQuestUpdate(object s, System.EventArgs e)
	{
		UpdateQuest();
	}

	private void UpdateQuest()
	{
        // All arrows and quest markers are hidden first, so markers of quests that are no longer
        // received stay off after the rebuild.
        ClearMarker();

		List<QuestData> _rq = QuestDataManager.GET_RECEIVED_QUEST;
        QuestData _setQuest;

		for (int r = 0; r < _rq.Count; r++)
        {
            _setQuest = _rq[r];
			if (_setQuest.GetQuestRequirement is QuestEventRequirement)
			{
				List<QuestEventRequirement_List> _rl = ((QuestEventRequirement)_setQuest.GetQuestRequirement).TARGET_EVENT_TRIGGERED;
				for (int i = 0; i < _rl.Count; i++)
				{
					if (_rl[i].triggered == false)
					{
						// For event quests, a marker is shown for each trigger of every
						// untriggered event. Other quests show the marker named after their quest
						// ID.
						foreach (ChemistEventTriggerStacking _trigger in ChemistEventManager.GET_EVENT_BY_ID(_rl[i].GetEventID).chemistEventTrigger)
						{
							switch (_trigger.GetTriggerType)
							{
								case GlobalEnum.TriggerType.AREA:
                                    AddMarker(_trigger.GetTriggerPos.ToString(), _setQuest.GetQuestType);
									break;
								case GlobalEnum.TriggerType.DOOR:
									AddMarker(_trigger.GetTriggerDoor.ToString(), _setQuest.GetQuestType);
									break;
								case GlobalEnum.TriggerType.PORTAL:
									AddMarker(_trigger.GetTriggerPortal.ToString(), _setQuest.GetQuestType);
									break;
							}
						}
					}
				}
			}
			else
			{
				AddMarker(_setQuest.GetQuestID, _setQuest.GetQuestType);
			}
        }
        // AddMarker already recomputes navigation on each call, and this final call covers the
        // case of no received quests, where AddMarker never runs.
        SetTargetQuestNavigate();

        for(int i = 0; i< exploitMarkerList.Count; i++)
        {
            exploitMarkerList[i].Refresh();
        }
    }
	#endregion
	#region TARGET QUEST

	private void OnTargetQuestChange(object s, System.EventArgs e)
	{
        TargetQuestChange();
	}

	private void TargetQuestChange()
	{
		SetTargetQuestNavigate();
		Chemist_SFX.PLAY_SFX_UI(minimapUpdateSFX);
		// Flashes the bright overlay by fading alpha from 0 to 1 over 0.15 s and then, after a
		// 0.15 s delay, from 1 to 0. Once the 0.3 s flash ends, the animation replays on the
		// arrows that are shown.
		LeanTween.value(0, 1, 0.15f).setOnUpdate((float _a) =>
        {
			Color _c = miniMapBrightFX.color;
			_c.a=_a;
			miniMapBrightFX.color = _c;
		});

		LeanTween.value(1, 0, 0.15f).setDelay(0.15f).setOnUpdate((float _a) =>
        {
			Color _c = miniMapBrightFX.color;
			_c.a=_a;
			miniMapBrightFX.color = _c;
		}).setOnComplete(()=> {
			for(int i=0; i < questArrowList.Count; i++)
            {
                if (questArrowList[i].isActive)
                {
					questArrowList[i].PlayArrowQuestAnim();
				}
			}
		});
    }
	#endregion
	#region ADD/REMOVE
	private void AddMarker(string _str, QuestEnum.QuestType _type)
	{
        MiniMapQuest _target = null;
        for (int i = 0; i < miniMapQuestList.Count; i++)
        {
            // Only the first marker with a matching name is activated here, while navigation uses
            // every match.
            if (miniMapQuestList[i].GetMarkerID == _str)
            {
                _target = miniMapQuestList[i];
                break;
            }
        }
        
        if(_target != null)
        {
			_target.SetQuestIcon(_type);

        }
        SetTargetQuestNavigate();
    }

	private MiniMapMarker FindMarker(string _str)
	{
		return miniMapQuestList.Find(_ => _.GetMarkerID == _str);
	}

	private List<MiniMapQuest> FindQuestMarkerList(string _str)
	{
		return miniMapQuestList.FindAll(_ => _.GetMarkerID == _str);
	}

	private void ClearMarker()
    {
        for(int i = 0; i < questArrowList.Count; i++)
        {
            questArrowList[i].Hide();
        }

		for(int i = 0; i < miniMapQuestList.Count; i++)
        {
            // Entries can be null here if a marker object has been destroyed, so those are
            // skipped.
            if(miniMapQuestList[i] != null)
            {
                miniMapQuestList[i].isTarget = false;
                miniMapQuestList[i].active = false;
            }
            
		}
        RefreshMiniMap();
	}

    public void ReloadMinimap()
    {
		// Markers are cleared up front only when there is no saved target quest. The method then
		// refreshes the static markers, rebuilds the quest markers, and places the arrows at once
		// instead of waiting for the next MiniMapUpdate.
		if (QuestDataManager.GET_SAVED_TARGET_QUEST == null)
		{
			ClearMarker();
		}

		RefreshMiniMap();
		UpdateQuest();
        UpdateQuestArrow();
    }

	#endregion
	#region Minimap Refresh
	private void RefreshMiniMap(object s, System.EventArgs e)
    {
        RefreshMiniMap();
    }

	private void RefreshMiniMap()
	{
        int _mapProgression = ChemistUpgradeManager.GET_MAP_PROGRESSION_LEVEL;
		for(int i  = 0; i < miniMapObstacleList.Count; i++)
        {
            // Obstacles are matched by their order in the hierarchy: with map progression 2,
            // obstacles 0 and 1 are hidden and all later ones are shown.
            miniMapObstacleList[i].active = (i+1 > _mapProgression);
        }
        for(int i = 0; i < miniMapFastTravelList.Count; i++)
        {
            miniMapFastTravelList[i].Refresh();
        }
        for(int i = 0; i < resourceList.Count; i++)
        {
            resourceList[i].Refresh();
        }
    }
    private void OnMaterialDiscover(object s, System.EventArgs e)
    {
        for(int i = 0; i < resourceList.Count; i++)
        {
            // The event sender carries the discovered resource ID, and every resource marker with
            // that ID plays its found effect. The sound plays even if none match.
            if(resourceList[i].GetMapResourceID == (MapResourceEnum.MapResourceID)s)
            {
                resourceList[i].OnMaterialFound();
            }
        }
		Chemist_SFX.PLAY_SFX_UI(materialFoundSFX);
	}
	#endregion

	#region MINIMAP MANAGEMENT
	public bool isIndoor
	{
		set
		{
			// Indoors the lid covers the map and the arrow container is hidden. Outdoors this is
			// reversed.
			miniMapLid.SetActive(value);
			arrowContainer.SetActive(!value);
		}
	}

    private void OnDayStateChange(object s, System.EventArgs e)
	{
        // The sender carries the new day state, and the map light is on only during the four
        // night-type states.
        TimeEnum.DayState _newState = (TimeEnum.DayState)s;
		miniMapLight.SetActive(_newState == TimeEnum.DayState.NIGHT || 
            _newState == TimeEnum.DayState.NIGHT_2 ||
            _newState == TimeEnum.DayState.NIGHT_3 ||
            _newState == TimeEnum.DayState.MIDNIGHT);
    }
    #endregion

	public void CheckNextTicket()
	{
		UpdateQuest();
	}
}
