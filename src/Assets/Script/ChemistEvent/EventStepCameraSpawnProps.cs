/*
 * Spawns a prop registered under a string index and records the instance in the player's active
 * props under that index. DoAction always ends with base.DoAction, so a missing prop, texture or
 * prefab skips the spawn without stalling the event.
 */
using UnityEngine;

public class EventStepCameraSpawnProps : EventStepCamera {
	private Vector3 propsPosition;
	private string propsIndex;

	public override void DoAction() {
		ChemistEventProps props = ChemistEventPlayer.Instance.GetEventProps(propsIndex);
		GameObject propsInstance = null;

		// No prop is registered for this index, so the step ends without spawning anything.
		if (props == null) {
			base.DoAction();
			return;
		}
		
		if (props.GetEventPropsType == PropsType.TEXTURE) {
			if (props.eventObjectTex == null) {
				base.DoAction();
				return;
			}
			// A texture prop has no prefab of its own. It is built from the shared base prefab in
			// Resources, and its SpriteRenderer receives the texture.
			var propsBase = Resources.Load<GameObject>("EventPropData/EVENT_OBJECT_BASE_PREFAB");
			var position = new Vector3(propsPosition.x, propsPosition.y, propsPosition.z);
			propsInstance = Object.Instantiate(propsBase, position, Quaternion.identity);
			propsInstance.GetComponent<SpriteRenderer>().sprite = props.eventObjectTex;
		}
		else {
			if (props.eventObjectPrefab == null) {
				base.DoAction();
				return;
			}
			var propsBase = props.eventObjectPrefab;
			var position = new Vector3(propsPosition.x, propsPosition.y, propsPosition.z);
			propsInstance = Object.Instantiate(propsBase, position, Quaternion.identity);
		}

		if (propsInstance != null) {
			// DeleteActiveProps runs with the same index before Add, so the new instance is
			// registered only after that index has been handled.
			ChemistEventPlayer.Instance.DeleteActiveProps(propsIndex);
			ChemistEventPlayer.Instance.activeEventProps.Add(propsIndex, propsInstance);
		}
		
		base.DoAction();
	}

	public override void Set(ChemistEventStep step) {
		base.Set(step);
		propsIndex = step.eventCameraPropsIndex;
		// The position gets z = y / 10, so (1, 20, 0) spawns the prop at (1, 20, 2).
		propsPosition = new Vector3(step.eventCameraPos.x, step.eventCameraPos.y, step.eventCameraPos.y / 10);
	}
}
