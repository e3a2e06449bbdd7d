/*
 * Asset holding an achievement's group and counter. Its ID comes from the asset's own name.
 */
using UnityEngine;
using System;

[Serializable]
[CreateAssetMenu(fileName = "ACHIEVEMENTS_", menuName = "Achievement Data")]
public class AchievementData : ScriptableObject
{
    [SerializeField]
    AchievementEnum.ACHIEVEMENT_GROUP group;
    public AchievementEnum.ACHIEVEMENT_GROUP GROUP { get { return group; } }

    /// <summary>
    /// Parses the asset name as an ACHIEVEMENT_ID. A name matching no member, such as a renamed
    /// asset, falls back to ACHIEVEMENTS_01, so several such assets report the same ID.
    /// </summary>
    public AchievementEnum.ACHIEVEMENT_ID ID
    {
        get
        {
            try
            {
                return (AchievementEnum.ACHIEVEMENT_ID)Enum.Parse(typeof(AchievementEnum.ACHIEVEMENT_ID), this.name);
            }
            catch (Exception)
            {
                return AchievementEnum.ACHIEVEMENT_ID.ACHIEVEMENTS_01;
            }
        }
    }
    [SerializeField]
    private int counter;
    public int COUNTER { get { return counter; } }
}
