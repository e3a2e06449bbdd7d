using UnityEngine;

/// <summary>
/// Offsets shared by every chair that uses this asset.
/// </summary>
[CreateAssetMenu(fileName = "Chair Setting", menuName = "Chemist/Settings/Chair Setting")]
    public class ChairSetting : ScriptableObject
    {
        /// <summary>
        /// X Y offset position on sitting
        /// </summary>
        public Vector3  SIT_OFFSET;

        /// <summary>
        /// Chair offset Y to prevent highlight with bed.
        /// </summary>
        public Vector3  CHAIR_USED_OFFSET;

        
    }
