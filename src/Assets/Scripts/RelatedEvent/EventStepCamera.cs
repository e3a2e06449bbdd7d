/*
 * Base class for camera-type steps. Set adds the camera type and duration, then caches the game
 * camera and the event manager's tracker objects. InitStepCamera builds the concrete camera step
 * for each camera type. Subclasses override DoAction to do their work before the inherited delay,
 * and CameraAction is a virtual coroutine they can replace.
 */
using System.Collections;
using UnityEngine;

public class EventStepCamera : EventStep
{
	protected ChemistEventEnum.ChemistEventCameraType cameraType;

	protected float cameraDuration;

	protected GameObject cameraTrackerObject;

	protected GameObject cameraTrackerPlayer;

	protected CameraEventUpdate cameraTrackerObjectUpdate;

	protected GameCamera gameCamera;

	/// <summary>
	/// Adds nothing to the base delay.
	/// </summary>
	public override void DoAction()
	{
		base.DoAction();
	}

	public override void Set(ChemistEventStep step)
	{
		base.Set(step);
		cameraType = step.GetEventCameraType;
		// Taken directly from eventCameraDuration, with no conversion.
		cameraDuration = step.eventCameraDuration;
		gameCamera = World.GET_GAME_CAMERA;
		cameraTrackerObject = ChemistEventManager.GET_CAMERA_TRACKER_OBJECT;
		cameraTrackerPlayer = ChemistEventManager.GET_CAMERA_TRACKER_PLAYER_OBJECT;
		// The tracker object must carry a CameraEventUpdate. isTrackerActive is cleared when the
		// step is built, not when it runs, so building any camera step switches it off.
		cameraTrackerObjectUpdate = cameraTrackerObject.GetComponent<CameraEventUpdate>();
		cameraTrackerObjectUpdate.isTrackerActive = false;
	}

	/// <summary>
	/// Called from EventStep.InitStep for CAMERA steps. Every listed case constructs the subclass
	/// and calls its Set before returning it.
	/// </summary>
	public static EventStep InitStepCamera(ChemistEventStep step)
	{
		switch (step.GetEventCameraType)
		{
		// Reached only for a camera type that parsed but has no case here, such as one given as a
		// numeric string, because unparsable strings already become CAMERA_MOVE. It logs an error
		// and returns a bare, unset step.
		default:
		{
			EventStep eventStep = new EventStep();
			Debug.LogError("EVENT : ERROR STEP TYPE" + step.GetEventType + "NOT IMPLEMENTED");
			return eventStep;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_MOVE:
		{
			EventStepCameraMove eventStepCameraMove = new EventStepCameraMove();
			eventStepCameraMove.Set(step);
			return eventStepCameraMove;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_TRACK_NPC:
		{
			EventStepCameraTrackNPC eventStepCameraTrackNPC = new EventStepCameraTrackNPC();
			eventStepCameraTrackNPC.Set(step);
			return eventStepCameraTrackNPC;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_TRACK_OBJ:
		{
			EventStepCameraTrackOBJ eventStepCameraTrackOBJ = new EventStepCameraTrackOBJ();
			eventStepCameraTrackOBJ.Set(step);
			return eventStepCameraTrackOBJ;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_TO_POSITION:
		{
			EventStepCameraToPosition eventStepCameraToPosition = new EventStepCameraToPosition();
			eventStepCameraToPosition.Set(step);
			return eventStepCameraToPosition;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_DIALOG:
		{
			EventStepCameraDialog eventStepCameraDialog = new EventStepCameraDialog();
			eventStepCameraDialog.Set(step);
			return eventStepCameraDialog;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_TRANSITION_FADE_IN:
		{
			EventStepCameraFadeIn eventStepCameraFadeIn = new EventStepCameraFadeIn();
			eventStepCameraFadeIn.Set(step);
			return eventStepCameraFadeIn;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_TRANSITION_FADE_OUT:
		{
			EventStepCameraFadeOut eventStepCameraFadeOut = new EventStepCameraFadeOut();
			eventStepCameraFadeOut.Set(step);
			return eventStepCameraFadeOut;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_UI:
		{
			EventStepCameraUI eventStepCameraUI = new EventStepCameraUI();
			eventStepCameraUI.Set(step);
			return eventStepCameraUI;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_SFX:
		{
			EventStepCameraSFX eventStepCameraSFX = new EventStepCameraSFX();
			eventStepCameraSFX.Set(step);
			return eventStepCameraSFX;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_FX_EMOTICON:
		{
			EventStepCameraFXEmot eventStepCameraFXEmot = new EventStepCameraFXEmot();
			eventStepCameraFXEmot.Set(step);
			return eventStepCameraFXEmot;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_BGM:
		{
			EventStepCameraBGM eventStepCameraBGM = new EventStepCameraBGM();
			eventStepCameraBGM.Set(step);
			return eventStepCameraBGM;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_SNAPSHOT:
		{
			EventStepCameraSnapshot eventStepCameraSnapshot = new EventStepCameraSnapshot();
			eventStepCameraSnapshot.Set(step);
			return eventStepCameraSnapshot;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_SPAWN_PROPS:
		{
			EventStepCameraSpawnProps eventStepCameraSpawnProps = new EventStepCameraSpawnProps();
			eventStepCameraSpawnProps.Set(step);
			return eventStepCameraSpawnProps;
		}
		case ChemistEventEnum.ChemistEventCameraType.CAMERA_DELETE_PROPS:
		{
			EventStepCameraDeleteProps eventStepCameraDeleteProps = new EventStepCameraDeleteProps();
			eventStepCameraDeleteProps.Set(step);
			return eventStepCameraDeleteProps;
		}
		}
	}

	/// <summary>
	/// The default coroutine waits one frame and does nothing else.
	/// </summary>
	protected virtual IEnumerator CameraAction()
	{
		yield return null;
	}
}
