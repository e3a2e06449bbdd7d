/*
 * Asset holding the colour lists for skin, hair, eyes, cloth and cape, plus one integer per
 * category named as a default count. The upper-case properties only wrap these fields. ALL_*
 * return the lists themselves, TOTAL_*_CNT report each list's length, and DEFAULT_*_CNT return the
 * integers exactly as set on the asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TAILOR_DATA_SETTING", menuName = "Chemist/Settings/Tailor Manager Setting")]
public class TailorManagerSetting : ScriptableObject
{
    public List<Color> skinColorList;
    public List<Color> hairColorList;
    public List<Color> eyesColorList;
    public List<Color> clothColorList;
    public List<Color> capeColorList;

    /// <summary>
    /// These are returned unchanged by the DEFAULT_*_CNT properties, and nothing here relates them
    /// to the list lengths.
    /// </summary>
    public int defaultSkinColorCnt;
    public int defaultHairColorCnt;
    public int defaultEyesColorCnt;
    public int defaultClothColorCnt;
    public int defaultCapeColorCnt;

    /// <summary>
    /// These return the stored list instance, so edits through them change the asset's data.
    /// </summary>
    public List<Color> ALL_SKIN_COLOR { get { return skinColorList; } }
    public List<Color> ALL_HAIR_COLOR { get { return hairColorList; } }
    public List<Color> ALL_EYES_COLOR { get { return eyesColorList; } }
    public List<Color> ALL_CLOTH_COLOR { get { return clothColorList; } }
    public List<Color> ALL_CAPE_COLOR { get { return capeColorList; } }

    /// <summary>
    /// An unassigned list counts as 0 rather than throwing, e.g. a null skin list gives 0 and five
    /// entries give 5.
    /// </summary>
    public int TOTAL_SKIN_COLOR_CNT { get { return skinColorList == null ? 0 : skinColorList.Count; } }
    public int TOTAL_HAIR_COLOR_CNT { get { return hairColorList == null ? 0 : hairColorList.Count; } }
    public int TOTAL_EYES_COLOR_CNT { get { return eyesColorList == null ? 0 : eyesColorList.Count; } }
    public int TOTAL_CLOTH_COLOR_CNT { get { return clothColorList == null ? 0 : clothColorList.Count; } }
    public int TOTAL_CAPE_COLOR_CNT { get { return capeColorList == null ? 0 : capeColorList.Count; } }

    public int DEFAULT_SKIN_COLOR_CNT { get { return defaultSkinColorCnt; } }
    public int DEFAULT_HAIR_COLOR_CNT { get { return defaultHairColorCnt; } }
    public int DEFAULT_EYES_COLOR_CNT { get { return defaultEyesColorCnt; } }
    public int DEFAULT_CLOTH_COLOR_CNT { get { return defaultClothColorCnt; } }
    public int DEFAULT_CAPE_COLOR_CNT { get { return defaultCapeColorCnt; } }
}
