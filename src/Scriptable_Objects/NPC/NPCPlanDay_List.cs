/*
 * One day of an NPC's routine: the day, whether it is a day off, and the list of plans for that
 * day.
 */
using System.Collections.Generic;

[System.Serializable]
public class NPCPlanDay_List
{
    public TimeEnum.DayID day;
    public bool isOffDay;
    public List<NPCPlan> plan = new List<NPCPlan>();
}
