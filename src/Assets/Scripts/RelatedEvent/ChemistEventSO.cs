/*
 * ScriptableObject asset that defines one scripted event: when it may run, which actors and props
 * take part, the ordered steps to play, and flags that shape how it starts and ends. Most
 * identifiers are stored as strings, and getters parse them into enums, falling back to NONE when
 * parsing fails. isEventReady gates the event on the current weekday and time through TimeManager.
 * The trigger-based getters look only at the first entry of chemistEventTrigger.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "New Event Data", menuName = "Chemist/Event/Event SO")]
public class ChemistEventSO : ScriptableObject
{
	public string chemistEventID;

	public float eventStartTime = 6f;

	public float eventEndTime = 2f;

	public float eventForceTime = -1f;

	/// <summary>
	/// Defaults to all seven days, so isEventReady filters only by time until entries are removed.
	/// </summary>
	public List<TimeEnum.DayID> eventActiveDay = new List<TimeEnum.DayID>
	{
		TimeEnum.DayID.MONDAY,
		TimeEnum.DayID.TUESDAY,
		TimeEnum.DayID.WEDNESDAY,
		TimeEnum.DayID.THURSDAY,
		TimeEnum.DayID.FRIDAY,
		TimeEnum.DayID.SATURDAY,
		TimeEnum.DayID.SUNDAY
	};

	public List<ChemistEventActor> chemistEventActor;

	public List<ChemistEventProps> chemistEventProps;

	public List<ChemistEventStep> chemistEventSequence;

	public List<ChemistEventSimultant> chemistEventSimultant;

	public List<ChemistEventTriggerStacking> chemistEventTrigger;

	public CompleteDataSO completeDataSO;

	public bool withoutStartTransition;

	public bool withoutEndTransition;

	public bool endTransition;

	public bool disableEnemy;

	public bool isEventActive;

	public bool ignoreReputation;

	public bool disableSkip;

	public bool disableBackgroundNPC;

	public bool isOverridePlayerPos;

	public bool disableHideDog;

	public bool forceHideDogEnd;

	public bool isTriggerOnWake;

	public bool withBulletin;

	public bool hideSkipButton;

	public string overrideEndBGMID = AudioEnum.BGMID.NONE.ToString();

	public string overrideFirstBGMID = AudioEnum.BGMID.NONE.ToString();

	public Vector2 overridePlayerPos;

	public int dayDelay;

	public int blackScreenStep;

	public ChemistEventEnum.ChemistEventID GetEventID
	{
		get
		{
			if (!Enum.TryParse<ChemistEventEnum.ChemistEventID>(chemistEventID, out var result))
			{
				return ChemistEventEnum.ChemistEventID.NONE;
			}
			return result;
		}
	}

	public AudioEnum.BGMID GetLastOverrideBGM
	{
		get
		{
			if (!Enum.TryParse<AudioEnum.BGMID>(overrideEndBGMID, out var result))
			{
				return AudioEnum.BGMID.NONE;
			}
			return result;
		}
	}

	public AudioEnum.BGMID GetFirstOverrideBGM
	{
		get
		{
			if (!Enum.TryParse<AudioEnum.BGMID>(overrideFirstBGMID, out var result))
			{
				return AudioEnum.BGMID.NONE;
			}
			return result;
		}
	}

	/// <summary>
	/// True only when today's DayID is listed in eventActiveDay and TimeManager reports the current
	/// time inside eventStartTime to eventEndTime. The day check runs first.
	/// </summary>
	public bool isEventReady
	{
		get
		{
			TimeEnum.DayID gET_DAY_ID = TimeManager.GET_DAY_ID;
			if (!eventActiveDay.Contains(gET_DAY_ID))
			{
				return false;
			}
			if (!TimeManager.IsTimeInRange(eventStartTime, eventEndTime))
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// An event counts as dynamic only when it has a non-empty sequence, exactly one actor entry,
	/// and at least one DIALOG step whose actor parses to an NpcID other than NONE. Two actors, or
	/// a sequence without dialog, both give false.
	/// </summary>
	public bool isDynamicEvent
	{
		get
		{
			if (this.chemistEventSequence == null || this.chemistEventSequence.Count == 0 || this.chemistEventActor == null || this.chemistEventActor.Count != 1)
			{
				return false;
			}
			if (this.chemistEventSequence.Exists((ChemistEventStep x) => x.GetEventType == ChemistEventEnum.ChemistEventActionType.DIALOG && x.GetEventActor != NPCEnum.NpcID.NONE))
			{
				return true;
			}
			return false;
		}
	}

	public string GetEventTriggerString
	{
		get
		{
			string text = "";
			if (chemistEventTrigger.Count > 0)
			{
				text = chemistEventTrigger[0].GetTriggerString;
			}
			// The first trigger's text, or an empty string when there are no triggers, is wrapped
			// in a color tag for display.
			return "\u003C#54ba6a\u003E" + text + "\u003C/color\u003E";
		}
	}

	public NPCEnum.NpcID GetNpcID
	{
		get
		{
			NPCEnum.NpcID result = NPCEnum.NpcID.NONE;
			if (chemistEventTrigger.Count > 0)
			{
				result = chemistEventTrigger[0].GetTriggerNPC;
			}
			return result;
		}
	}

	public string GetEventDayString
	{
		get
		{
			return "";
		}
	}

	public string GetEventTimeString
	{
		get
		{
			// Empty whenever the start is at most 6 or the end is at most 2, which includes the
			// default values. For example, a start of 9 and an end of 14 give both hour strings
			// joined by a hyphen.
			if (eventStartTime <= 6f || eventEndTime <= 2f)
			{
				return "";
			}
			return TimeManager.GET_HOUR_STRING(eventStartTime) + "-" + TimeManager.GET_HOUR_STRING(eventEndTime);
		}
	}

	public bool triggerOnNpc
	{
		get
		{
			bool result = false;
			if (chemistEventTrigger.Count > 0)
			{
				result = chemistEventTrigger[0].GetTriggerNPC != NPCEnum.NpcID.NONE;
			}
			return result;
		}
	}
}
