/*
 * Asset describing one NPC plan: the day and start time it applies to, its starting field, plan
 * type, dialog room, nap animation, waypoints and work routes. Several values are stored as
 * strings and turned into enums on each read. Those getters fall back to a fixed default when the
 * text does not parse. Clone copies another plan into this one. It rebuilds the waypoint list
 * element by element, but the work sequence list is copied into a new list that still shares its
 * WorkSequence objects.
 */
using ChemistDialogRoomEnum;
using CharacterIDEnum;
using GlobalEnum;
using NPCEnum;
using System.Collections.Generic;
using TimeEnum;
using UnityEngine;
using WaypointEnum;

[CreateAssetMenu(fileName = "New NPC Plan", menuName = "Chemist/NPC/NPC Plan")]
public class NPCPlan : ScriptableObject
{
    public DayID planActiveDay;
    public float planStartTime = 0;
    public FieldID GetInitialField
    {
        get
        {
            // Parsed on every access, so a null or unrecognised initialFieldID yields FieldID.NONE
            // instead of throwing.
            if (!System.Enum.TryParse(initialFieldID, out FieldID result))
            {
                return FieldID.NONE;
            }

            return result;
        }
    }
    public int fpThreshold = 0;
    public string initialFieldID;
    public string npcPlanType;
    public NPCPlanType GetPlanType
    {
        get
        {
            if (!System.Enum.TryParse(npcPlanType, out NPCPlanType result))
            {
                return NPCPlanType.NONE;
            }

            return result;
        }
    }

    public bool npcWorkIsChance = false;

    public float npcActionDepth = 0f;

    public string npcDialogRoomID;
    public ChemistDialogRoomID GetDialogRoomID
    {
        get
        {
            if (!System.Enum.TryParse(npcDialogRoomID, out ChemistDialogRoomID result))
            {
                return ChemistDialogRoomID.NONE;
            }

            return result;
        }
    }
    public List<NPCWaypoint> npcWaypointList;

    public string npcNapAnim;
    public TypeAnimation GetNapAnimation
    {
        get
        {
            // Unlike the other getters, the fallback here is a real animation, Sit, so an
            // unparsable nap name still yields a usable animation value rather than NONE.
            if (!System.Enum.TryParse(npcNapAnim, out TypeAnimation result))
            {
                return TypeAnimation.Sit;
            }

            return result;
        }
    }
    public Vector2 npcActionOffset;

    public List<WorkSequence> npcWorkWaypoint;

    public void Clone(NPCPlan plan)
    {
        planActiveDay = plan.planActiveDay;
        planStartTime = plan.planStartTime;
        fpThreshold = plan.fpThreshold;
        initialFieldID = plan.initialFieldID;
        npcPlanType = plan.npcPlanType;

        // A fresh list is built so adding or removing waypoints here does not change the source
        // plan's list; each NPCWaypoint is recreated and filled by its own Clone below.
        npcWaypointList = new List<NPCWaypoint>();

        npcWorkIsChance = plan.npcWorkIsChance;

        npcActionDepth = plan.npcActionDepth; 

        npcDialogRoomID = plan.npcDialogRoomID;
        npcNapAnim = plan.npcNapAnim;
        npcActionOffset = plan.npcActionOffset;
        // Only the list is new: the WorkSequence objects inside are shared with the source, so
        // changing one sequence's contents affects both plans.
        npcWorkWaypoint = plan.npcWorkWaypoint == null ? null : new List<WorkSequence>(plan.npcWorkWaypoint);

        foreach (NPCWaypoint item in plan.npcWaypointList)
        {
            NPCWaypoint wp = new NPCWaypoint();
            wp.Clone(item);
            npcWaypointList.Add(wp);
        }
    }
}

[System.Serializable]
public class WorkSequence
{
    public List<NPCWorkpoint> workWaypoint;
    public Color workWPColor;
    public int workWPChance;

    public Vector3 workWPOffset;
}

[System.Serializable]
public class NPCWorkpoint
{
    public NPCWaypoint workWaypoint;

    public string workType;
    public WorkType GetWorkType
    {
        get
        {
            if (!System.Enum.TryParse(workType, out WorkType result))
            {
                return WorkType.IDLE;
            }

            return result;
        }
    }

    public string workAnim;
    public NPCEnum.NPCPlanType GetWorkAnim
    {
        get
        {
            // workAnim is parsed into NPCPlanType, not an animation enum, and falls back to IDLE.
            if (!System.Enum.TryParse(workAnim, out NPCEnum.NPCPlanType result))
            {
                return NPCPlanType.IDLE;
            }

            return result;
        }
    }
    public float workDepth = 0;
}
