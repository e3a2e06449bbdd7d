/*
 * Classifies spawn points by what appears there, whether trees, rocks, plants, monsters or
 * optional slots, each kind in its own band of tens.
 */
using UnityEngine;

namespace GlobalEnum
{
    /// <summary>
    /// 리스폰에 등장하는 몬스터 혹은 오브젝트에 대한 열거형. 
    /// 규칙: 유형을 10자리로 구분
    ///      ... 90, 100 ~ , 110 ~ 120
    /// </summary>
    [System.Serializable]
    public enum SpawnPointType
    {
        /// <summary>
        /// No member has 0; each group starts at an explicit value and the rest count up by one, so
        /// ROCK_3 = 13.
        /// </summary>
        TREE_1 = 1,
        TREE_2,
        TREE_3,
        TREE_4,
        TREE_5,

        ROCK_1 = 11,
        ROCK_2,
        ROCK_3,
        ROCK_4,
        ROCK_5,

        PLANT_1 = 21,
        PLANT_2,
        PLANT_3,
        PLANT_4,
        PLANT_5,
        /*******************************************/
        MONSTER_1 = 31,
        MONSTER_2,
        MONSTER_3,
        MONSTER_4,
        MONSTER_5,
        MONSTER_6,
        MONSTER_7,
        MONSTER_8,
        MONSTER_9,
        MONSTER_10,
        /*******************************************/
        OPTIONAL_1 = 101,
        OPTIONAL_2,
        OPTIONAL_3,
        OPTIONAL_4,
        OPTIONAL_5,
        OPTIONAL_6,
        OPTIONAL_7,
        OPTIONAL_8,
        OPTIONAL_9,
        OPTIONAL_10,
        OPTIONAL_11,
        OPTIONAL_12,
        OPTIONAL_13,
        OPTIONAL_14,
        OPTIONAL_15,
        OPTIONAL_16,
        OPTIONAL_17,
        OPTIONAL_18,
        OPTIONAL_19,
        OPTIONAL_20,
    }
}
