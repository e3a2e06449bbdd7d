/*
 * Describes what triggers an event, keeping each field as text and parsing it into its enum on
 * demand. Each getter falls back to a fixed default when the text does not parse: AREA for the
 * type, BEFORE_SLEEP for the player condition, and NONE for the position, NPC, door and portal.
 * GetTriggerString turns the parsed type into a display label. EventIDStacking pairs an event ID
 * string with one of these descriptions.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ChemistEventTriggerStacking
{
	public string eventTriggerType;
	public GlobalEnum.TriggerTime eventTriggerTime;
	public string eventTriggerPos;
	public string eventTriggerNPC;
	public string eventTriggerPlayer;
	public string eventTriggerDoor;
	public string eventTriggerPortal;

	public GlobalEnum.TriggerType GetTriggerType {
		get {
			// An empty or unknown trigger type is treated as AREA, so GetTriggerString then builds
			// a "Trigger/" key from eventTriggerPos.
			if (!Enum.TryParse(eventTriggerType, out GlobalEnum.TriggerType _result)) {
				return GlobalEnum.TriggerType.AREA;
			} else {
				return _result;
			}
		}
	}
	
	public GlobalEnum.PlayerTriggerCondition GetTriggerPlayer {
		get {
			if (!Enum.TryParse(eventTriggerPlayer, out GlobalEnum.PlayerTriggerCondition _result)) {
				return GlobalEnum.PlayerTriggerCondition.BEFORE_SLEEP;
			} else {
				return _result;
			}
		}
	}
	
	public TriggerPosition GetTriggerPos { 
		get {
			if (!Enum.TryParse(eventTriggerPos, out TriggerPosition _result)) {
				return TriggerPosition.NONE;
			} else {
				return _result;
			}
		}
	}
	
	public NPCEnum.NpcID GetTriggerNPC { 
		get {
			if (!Enum.TryParse(eventTriggerNPC, out NPCEnum.NpcID _result)) {
				return NPCEnum.NpcID.NONE;
			} else {
				return _result;
			}
		}
	}
	
	public GlobalEnum.DoorID GetTriggerDoor { 
		get {
			if (!Enum.TryParse(eventTriggerDoor, out GlobalEnum.DoorID _result)) {
				return GlobalEnum.DoorID.NONE;
			} else {
				return _result;
			}
		}
	}
	
	public GlobalEnum.PortalID GetTriggerPortal { 
		get {
			if (!Enum.TryParse(eventTriggerPortal, out GlobalEnum.PortalID _result)) {
				return GlobalEnum.PortalID.NONE;
			} else {
				return _result;
			}
		}
	}

	/// <summary>
	/// Copies are made from target into this instance, field by field. The fields are strings and
	/// an enum, so the two objects share no mutable state afterwards.
	/// </summary>
	public void Clone(ChemistEventTriggerStacking target) {
		eventTriggerType = target.eventTriggerType;
		eventTriggerTime = target.eventTriggerTime;
		eventTriggerPos = target.eventTriggerPos;
		eventTriggerNPC = target.eventTriggerNPC;
		eventTriggerPlayer = target.eventTriggerPlayer;
		eventTriggerDoor = target.eventTriggerDoor;
		eventTriggerPortal = target.eventTriggerPortal;
	}

	public string GetTriggerString {
		get {
			var _result = "";

			switch (GetTriggerType) {
				case GlobalEnum.TriggerType.AREA:
					// The key uses the raw eventTriggerPos text, not the parsed value, so text
					// that does not parse still forms a key such as "Trigger/" followed by that
					// text.
					_result = FungsiJagat.GetLocalizeText("Trigger/" + eventTriggerPos);
					break;
				case GlobalEnum.TriggerType.DOOR:
					// Doors and portals share the "Location/" key prefix and differ only in the
					// field they append.
					_result = FungsiJagat.GetLocalizeText("Location/" + eventTriggerDoor);
					break;
				case GlobalEnum.TriggerType.PORTAL:
					_result = FungsiJagat.GetLocalizeText("Location/" + eventTriggerPortal);
					break;
				case GlobalEnum.TriggerType.NPC:
					// The NPC label comes from the manager's data for the parsed NPC. An
					// unparseable NPC field is looked up as NONE.
					_result = NPCManager.GET_NPC_DATA(GetTriggerNPC).GetNPCNameWithColor;
					break;
			}

			// Trigger types without a case, such as PLAYER if it exists in the enum, return an
			// empty string.
			return _result;
		}
	}

	private string GetLocalizeTrigger(string _trigger) {
		return FungsiJagat.GetLocalizeText("Trigger/" + _trigger);
	}
	
	private string GetLocalizeLocation(string _trigger) {
		return FungsiJagat.GetLocalizeText("Location/" + _trigger);
	}
}

[System.Serializable]
public class EventIDStacking {
	public string eventID;
	public ChemistEventTriggerStacking eventTrigger;
}
