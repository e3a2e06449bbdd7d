/*
 * Draws editor gizmos for an enemy's AI conditions. It scans every condition in every logic entry
 * and gives each matching condition the next color from a short fixed list. Radius conditions
 * become wire spheres around a position. Straight-range conditions become a line from the
 * transform out along the enemy's current facing.
 */
using ChemistBattleAI;
using CharacterChemist;
using System.Collections.Generic;
using UnityEngine;

public class DebugAI : MonoBehaviour
{
    List<Color> listColor = new List<Color>() { Color.red, Color.blue, Color.green };
    List<Color> listColorStraight = new List<Color>() { Color.green, Color.red, Color.blue };
    public void DebugRadiusCircle(Vector3 pos, List<AILogic> listLogic)
    {
        if (listLogic == null || listLogic.Count == 0)
            return;
        // The counter runs across all logic entries, so the nth matching condition anywhere gets
        // the nth color.
        int index = 0;

        for (int l = 0; l < listLogic.Count; l++)
        {
            for (int i = 0; i < listLogic[l].Condition.Count; i++)
            {
                if(listLogic[l].Condition[i] is IConditionRadiusCircle)
                {
                    Gizmos.color = listColor[index];
                    Gizmos.DrawWireSphere(pos, ((IConditionRadiusCircle)listLogic[l].Condition[i]).GetDistance());
                    index++;
                }
            }
        }
    }

    public void DebugRadiusStraight(Transform cur, List<AILogic> listLogic, Enemy _enemy)
    {
        if (listLogic == null || listLogic.Count == 0)
            return;
        int index = 0;

        for (int l = 0; l < listLogic.Count; l++)
        {
            for (int i = 0; i < listLogic[l].Condition.Count; i++)
            {
                if (listLogic[l].Condition[i] is IConditionRadiusStraight)
                {
                    GlobalEnum.Direction dir = _enemy.CurrentDirection;
                    Gizmos.color = listColorStraight[index];
                    Vector3 to = Vector3.zero;
                    float range = ((IConditionRadiusStraight)listLogic[l].Condition[i]).GetRange();
                    // Top, Right and Left each get their own offset; any other direction draws the
                    // line downward by the range.
                    switch (_enemy.CurrentDirection)
                    {
                        case GlobalEnum.Direction.Top:
                            to = new Vector3(cur.position.x, cur.position.y + range, cur.position.z);
                            break;
                        case GlobalEnum.Direction.Right:
                            to = new Vector3(cur.position.x + range, cur.position.y, cur.position.z);
                            break;
                        case GlobalEnum.Direction.Left:
                            to = new Vector3(cur.position.x - range, cur.position.y, cur.position.z);
                            break;
                        default:
                            to = new Vector3(cur.position.x, cur.position.y - range, cur.position.z);
                            break;
                    }
                    Gizmos.DrawLine(cur.position, to);
                    index++;
                }
            }
        }
    }
}
