/*
 * A serializable schedule that pairs an fpLevel value with a list of per-day plans.
 */
using System.Collections.Generic;

[System.Serializable]
public class NPCSchedule
{
    public int fpLevel;
    public List<NPCPlanDay_List> daySchedule = new List<NPCPlanDay_List>();
}
