/*
 * Serializable record for one step of an event sequence. It holds the fields for every kind of
 * step at once: actor and dialog data, movement waypoints, camera and audio settings, and a set of
 * script-action objects. Which fields matter depends on eventType and, for camera steps, on
 * eventCameraType; the getters parse these strings into the enums that EventStep.InitStep and
 * EventStepCamera.InitStepCamera switch on. The three clone methods copy different subsets, so a
 * step copied with one of them keeps its own values in every field that method skips.
 */
using System;
using UnityEngine;

[Serializable]
public class ChemistEventStep
{
	public string eventActor;

	public string eventStepID;

	public string eventType;

	public string eventEmoticon;

	public Vector3 eventEmoticonOffset;

	public float eventWaitTime;

	public GlobalEnum.Direction eventDirection;

	public string eventForcedAnim;

	/// <summary>
	/// Dialog payload; CloneActor overwrites its npcIDString with the step's actor so that the two
	/// agree.
	/// </summary>
	public DialogData eventDialog;

	public NPCWaypoint eventWaypoint;

	public float eventWaypointDepth;

	public Vector2 eventWaypointOffset;

	public int eventSimultantIndex;

	public string eventCameraType;

	public Vector3 eventCameraPos;

	public float eventCameraDuration;

	public string eventCameraTrackNPC;

	public GameObject eventCameraTrackOBJ;

	public int eventCameraStepTimeIndex;

	public float eventCameraTransitionDuration;

	public float eventCameraTransitionDelay;

	public string eventCameraUIText;

	public float eventCameraUIDelay;

	public string eventCameraBGMID;

	public bool eventCameraBGMCondition;

	public string eventCameraSFXID;

	public string eventCameraSnapshotType;

	/// <summary>
	/// Holds a class name that picks which script-action field GetEventScriptObject returns; for
	/// example, "ChemistEventScriptLights" selects eventScriptLights and none of the other
	/// script-action fields is returned.
	/// </summary>
	public string eventScriptAction;

	public string eventCameraPropsIndex;

	public ChemistEventActionScript.ChemistEventScriptActionUIDiagnose eventScriptActionUIDiagnose;

	public ChemistEventActionScript.ChemistEventScriptShakeCamera eventScriptActionShakeCamera;

	public ChemistEventActionScript.ChemistEventScriptCauldron eventScriptCauldron;

	public ChemistEventActionScript.ChemistEventScriptStopShakeCamera eventScriptActionStopShakeCamera;

	public ChemistEventActionScript.ChemistEventScriptOffsetCamera eventScriptOffsetCamera;

	public ChemistEventActionScript.ChemistEventScriptConfiner eventScriptConfiner;

	public ChemistEventActionScript.ChemistEventScriptLights eventScriptLights;

	public ChemistEventActionScript.ChemistEventScriptActivateInteractibles eventScriptInteractibles;

	public ChemistEventActionScript.ChemistEventScriptActionUIDogName eventScriptActionUIDogName;

	public ChemistEventActionScript.ChemistEventScriptActionUIGivePotion eventScriptActionUIGivePotion;

	public ChemistEventActionScript.ChemistEventScriptUpgrade eventScriptUpgrade;

	public ChemistEventActionScript.ChemistEventScriptActivateObject eventScriptActivate;

	public ChemistEventActionScript.ChemistEventScriptPortal eventScriptPortal;

	public ChemistEventActionScript.ChemistEventScriptCredits eventCredits;

	public ChemistEventActionScript.ChemistEventTrainOpening eventOpeningTrain;

	public int eventScriptPropCount;

	public bool withTransition;

	public bool showAction;

	public bool isActionStep;

	public int frameAnim;

	/// <summary>
	/// Joins the actor string and the dialog content with a slash, so actor A and content B give
	/// "A/B". It needs a non-null eventDialog.
	/// </summary>
	public string i2LocEventDialogKey => eventActor + "/" + eventDialog.dialogContent;

	/// <summary>
	/// Unlike the other enum getters, a missing or unparsable camera type falls back to CAMERA_MOVE
	/// instead of NONE, so InitStepCamera then builds a move step.
	/// </summary>
	public ChemistEventEnum.ChemistEventCameraType GetEventCameraType
	{
		get
		{
			if (!Enum.TryParse<ChemistEventEnum.ChemistEventCameraType>(eventCameraType, out var result))
			{
				return ChemistEventEnum.ChemistEventCameraType.CAMERA_MOVE;
			}
			return result;
		}
	}

	public GlobalEnum.TypeAnimation GetEventForcedAnim
	{
		get
		{
			if (!Enum.TryParse<GlobalEnum.TypeAnimation>(eventForcedAnim, out var result))
			{
				return GlobalEnum.TypeAnimation.NONE;
			}
			return result;
		}
	}

	/// <summary>
	/// Enum.TryParse is case-sensitive here, so a string that differs only in case yields NONE.
	/// This value selects the EventStep subclass in EventStep.InitStep.
	/// </summary>
	public ChemistEventEnum.ChemistEventActionType GetEventType
	{
		get
		{
			if (!Enum.TryParse<ChemistEventEnum.ChemistEventActionType>(eventType, out var result))
			{
				return ChemistEventEnum.ChemistEventActionType.NONE;
			}
			return result;
		}
	}

	public GlobalEnum.EmoticonIDEnum GetEmoticon
	{
		get
		{
			if (!Enum.TryParse<GlobalEnum.EmoticonIDEnum>(eventEmoticon, out var result))
			{
				return GlobalEnum.EmoticonIDEnum.NONE;
			}
			return result;
		}
	}

	/// <summary>
	/// An empty or unknown actor string gives NONE, and isDynamicEvent treats such a DIALOG step as
	/// having no speaker.
	/// </summary>
	public NPCEnum.NpcID GetEventActor
	{
		get
		{
			if (!Enum.TryParse<NPCEnum.NpcID>(eventActor, out var result))
			{
				return NPCEnum.NpcID.NONE;
			}
			return result;
		}
	}

	public NPCEnum.NpcID GetEventCameraNPC
	{
		get
		{
			if (!Enum.TryParse<NPCEnum.NpcID>(eventCameraTrackNPC, out var result))
			{
				return NPCEnum.NpcID.NONE;
			}
			return result;
		}
	}

	/// <summary>
	/// A result of NONE is what EventStepCameraBGM treats as a request to stop the current track.
	/// </summary>
	public AudioEnum.BGMID GetEventCameraBGM
	{
		get
		{
			if (!Enum.TryParse<AudioEnum.BGMID>(eventCameraBGMID, out var result))
			{
				return AudioEnum.BGMID.NONE;
			}
			return result;
		}
	}

	public AudioEnum.SFXID GetEventCameraSFX
	{
		get
		{
			if (!Enum.TryParse<AudioEnum.SFXID>(eventCameraSFXID, out var result))
			{
				return AudioEnum.SFXID.NONE;
			}
			return result;
		}
	}

	public AudioEnum.SnapshotType GetEventCameraSnapshotType
	{
		get
		{
			if (!Enum.TryParse<AudioEnum.SnapshotType>(eventCameraSnapshotType, out var result))
			{
				return AudioEnum.SnapshotType.NONE;
			}
			return result;
		}
	}

	/// <summary>
	/// Picks the script-action object by an exact, case-sensitive match of eventScriptAction
	/// against fifteen class names. A null or unlisted name falls to the default case and returns
	/// null.
	/// </summary>
	public ChemistEventScriptActionBase GetEventScriptObject
	{
		get
		{
			switch (eventScriptAction)
			{
			case "ChemistEventScriptActionUIDiagnose":
				return eventScriptActionUIDiagnose;
			case "ChemistEventScriptShakeCamera":
				return eventScriptActionShakeCamera;
			case "ChemistEventScriptCauldron":
				return eventScriptCauldron;
			case "ChemistEventScriptStopShakeCamera":
				return eventScriptActionStopShakeCamera;
			case "ChemistEventScriptOffsetCamera":
				return eventScriptOffsetCamera;
			case "ChemistEventScriptConfiner":
				return eventScriptConfiner;
			case "ChemistEventScriptLights":
				return eventScriptLights;
			case "ChemistEventScriptActivateInteractibles":
				return eventScriptInteractibles;
			case "ChemistEventScriptActionUIDogName":
				return eventScriptActionUIDogName;
			case "ChemistEventScriptActionUIGivePotion":
				return eventScriptActionUIGivePotion;
			case "ChemistEventScriptUpgrade":
				return eventScriptUpgrade;
			case "ChemistEventScriptActivateObject":
				return eventScriptActivate;
			case "ChemistEventScriptPortal":
				return eventScriptPortal;
			case "ChemistEventScriptCredits":
				return eventCredits;
			case "ChemistEventTrainOpening":
				return eventOpeningTrain;
			default:
				return null;
			}
		}
	}

	/// <summary>
	/// Copies only the action type, emoticon, wait time, direction, forced animation, dialog and
	/// waypoint. The actor, camera and script-action fields keep their current values.
	/// </summary>
	public void Clone(ChemistEventStep step)
	{
		eventType = step.eventType;
		eventEmoticon = step.eventEmoticon;
		eventWaitTime = step.eventWaitTime;
		eventDirection = step.eventDirection;
		eventForcedAnim = step.eventForcedAnim;
		// A new DialogData is assigned first, so this step no longer refers to its previous dialog
		// object, and DialogData.Clone then fills it from the source. The waypoint below is
		// handled the same way.
		eventDialog = new DialogData(NPCEnum.NpcID.NONE, "");
		eventDialog.Clone(step.eventDialog);
		eventWaypoint = new NPCWaypoint();
		eventWaypoint.Clone(step.eventWaypoint);
	}

	/// <summary>
	/// Copies everything Clone does, plus the actor, emoticon offset, simultant index, waypoint
	/// depth and offset, and the script-action selection, giving every script-action field a new
	/// instance. Camera fields are not touched.
	/// </summary>
	public void CloneActor(ChemistEventStep step)
	{
		eventActor = step.eventActor;
		eventType = step.eventType;
		eventEmoticon = step.eventEmoticon;
		eventEmoticonOffset = step.eventEmoticonOffset;
		eventWaitTime = step.eventWaitTime;
		eventDirection = step.eventDirection;
		eventForcedAnim = step.eventForcedAnim;
		eventDialog = new DialogData(NPCEnum.NpcID.NONE, "");
		eventSimultantIndex = step.eventSimultantIndex;
		eventDialog.Clone(step.eventDialog);
		// Assigned after DialogData.Clone, so the copied dialog is keyed to this step's actor
		// rather than to whatever npcIDString the source dialog held.
		eventDialog.npcIDString = step.eventActor;
		eventWaypoint = new NPCWaypoint();
		eventWaypoint.Clone(step.eventWaypoint);
		eventWaypointDepth = step.eventWaypointDepth;
		eventWaypointOffset = step.eventWaypointOffset;
		eventScriptAction = step.eventScriptAction;
		eventScriptActionUIDiagnose = new ChemistEventActionScript.ChemistEventScriptActionUIDiagnose();
		eventScriptActionUIDiagnose.Clone(step.eventScriptActionUIDiagnose);
		eventScriptActionShakeCamera = new ChemistEventActionScript.ChemistEventScriptShakeCamera();
		eventScriptActionShakeCamera.Clone(step.eventScriptActionShakeCamera);
		eventScriptCauldron = new ChemistEventActionScript.ChemistEventScriptCauldron();
		eventScriptActionStopShakeCamera = new ChemistEventActionScript.ChemistEventScriptStopShakeCamera();
		eventScriptOffsetCamera = new ChemistEventActionScript.ChemistEventScriptOffsetCamera();
		eventScriptOffsetCamera.Clone(step.eventScriptOffsetCamera);
		eventScriptConfiner = new ChemistEventActionScript.ChemistEventScriptConfiner();
		eventScriptConfiner.Clone(step.eventScriptConfiner);
		eventScriptLights = new ChemistEventActionScript.ChemistEventScriptLights();
		eventScriptLights.Clone(step.eventScriptLights);
		eventScriptInteractibles = new ChemistEventActionScript.ChemistEventScriptActivateInteractibles();
		eventScriptInteractibles.Clone(step.eventScriptInteractibles);
		eventScriptActionUIDogName = new ChemistEventActionScript.ChemistEventScriptActionUIDogName();
		eventScriptActionUIDogName.Clone(step.eventScriptActionUIDogName);
		eventScriptActionUIGivePotion = new ChemistEventActionScript.ChemistEventScriptActionUIGivePotion();
		eventScriptActionUIGivePotion.Clone(step.eventScriptActionUIGivePotion);
		eventScriptUpgrade = new ChemistEventActionScript.ChemistEventScriptUpgrade();
		eventScriptUpgrade.Clone(step.eventScriptUpgrade);
		eventScriptActivate = new ChemistEventActionScript.ChemistEventScriptActivateObject();
		eventScriptActivate.Clone(step.eventScriptActivate);
		eventScriptPortal = new ChemistEventActionScript.ChemistEventScriptPortal();
		eventScriptPortal.Clone(step.eventScriptPortal);
		eventCredits = new ChemistEventActionScript.ChemistEventScriptCredits();
		eventCredits.Clone(step.eventCredits);
		eventOpeningTrain = new ChemistEventActionScript.ChemistEventTrainOpening();
		eventOpeningTrain.Clone(step.eventOpeningTrain);
	}

	/// <summary>
	/// Copies the camera, audio and props-index fields together with the type, wait time, emoticon
	/// and withTransition. The actor, dialog, waypoint and script-action fields stay unchanged.
	/// Strings and values are assigned directly, and eventCameraTrackOBJ keeps pointing at the same
	/// GameObject.
	/// </summary>
	public void CloneCamera(ChemistEventStep step)
	{
		eventType = step.eventType;
		eventWaitTime = step.eventWaitTime;
		eventEmoticon = step.eventEmoticon;
		eventCameraType = step.eventCameraType;
		eventCameraPos = step.eventCameraPos;
		eventCameraDuration = step.eventCameraDuration;
		eventCameraTrackNPC = step.eventCameraTrackNPC;
		eventCameraTrackOBJ = step.eventCameraTrackOBJ;
		eventCameraStepTimeIndex = step.eventCameraStepTimeIndex;
		eventCameraTransitionDuration = step.eventCameraTransitionDuration;
		eventCameraTransitionDelay = step.eventCameraTransitionDelay;
		eventCameraTransitionDuration = step.eventCameraTransitionDuration;
		eventCameraUIDelay = step.eventCameraUIDelay;
		eventCameraUIText = step.eventCameraUIText;
		eventCameraBGMID = step.eventCameraBGMID;
		eventCameraBGMCondition = step.eventCameraBGMCondition;
		eventCameraSFXID = step.eventCameraSFXID;
		eventCameraSnapshotType = step.eventCameraSnapshotType;
		eventCameraPropsIndex = step.eventCameraPropsIndex;
		withTransition = step.withTransition;
	}
}
