using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inspector data for NPC waypoint simulation; this class only stores the values and reads none of
/// them.
/// </summary>
public class DebugNPCWaypoint : MonoBehaviour
{
    [Tooltip("Drag and Drop NPC Plan Here")]
    public NPCPlan NPCPlans;    
    
    //NPC Simulation 

    [HideInInspector]
    public float activeTime;
    [HideInInspector]
    public int activeHour;
    [HideInInspector]
    public float activeMin;
    [HideInInspector]
    public TimeEnum.DayID activeDay;

    /// <summary>
    /// One entry per NPC, holding its simulation flag and debug colour.
    /// </summary>
    [Serializable]
    public class NPCSimulation
    {
        public bool isSimulationActive; //flag to check if simulation is active (debug are drawing position and waypoint)
        public Color npcColorCode; //color to debug the waypoint and npc position
    }
    //data that will be store in the list
    [HideInInspector]
    public List<NPCSimulation> NPCList = new List<NPCSimulation>();
    [HideInInspector]
    public bool showNPCDataList;//flag that indicate npc data list is show on the editor
    [HideInInspector]
    public bool isSimulateSchedule;//flag that indicate npc should simulate everyday schedule
    [HideInInspector]
    public bool isDrawPlanWP;//flag that indicate all npc should draw plan waypoint the current day
    [HideInInspector]
    public bool isDrawNPCPos;//flag that indicate all npc should draw their predicted position right now
    [HideInInspector]
    public bool isCheckAllNPC;//flag that indicate all npc should check their active flag
}
