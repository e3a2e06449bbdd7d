/*
 * Editor gizmo preview of NPC plan routes, drawn only while ShowGizmos is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class PreviewPlanDay : MonoBehaviour
{
    public List<NPCPlan> NPCPlanList;
    public List<Color> GizmosColorList;
    public bool ShowGizmos;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnDrawGizmos()
    {
        if (ShowGizmos)
        {
            for (int i = 0; i < NPCPlanList.Count; i++)
            {
                // Colors cycle by plan index: with three plans and two colors, plans 0 and 2 share
                // the first color and plan 1 gets the second.
                Gizmos.color = GizmosColorList[i % GizmosColorList.Count];
                for (int j = 0; j < NPCPlanList[i].npcWaypointList.Count; j++)
                {
                    Gizmos.DrawCube(NPCPlanList[i].npcWaypointList[j].WAYPOINT_POSITION, new Vector3(50f, 50f, 50f));
                    // Each waypoint gets a 50-unit cube; the last waypoint has no following point,
                    // so a line is drawn only from each waypoint to the next one.
                    if (j < NPCPlanList[i].npcWaypointList.Count - 1)
                    {
                        Gizmos.DrawLine(NPCPlanList[i].npcWaypointList[j].WAYPOINT_POSITION, NPCPlanList[i].npcWaypointList[j + 1].WAYPOINT_POSITION);
                    }
                }

            }
        }
    }
}
