/*
 * Asset that looks up dog animation data by animation type.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Animation Data")]
public class DogieAnimationList : ScriptableObject
{
    public List<DogieAnimationData> AnimationDatas = new List<DogieAnimationData>();

    public DogieAnimationData GetData(GlobalEnum.TypeAnimation typeAnimation)
    {
        // Linear search; if a type appears twice, the first entry wins.
        for (int i = 0; i < AnimationDatas.Count; i++)
        {
            if (typeAnimation == AnimationDatas[i].dogieAnimationType)
            {
                return AnimationDatas[i];
            }
        }

        // An unknown type gets a fresh default (idle, 1 second, 3 frames) that is not added to the
        // list.
        return new DogieAnimationData();
    }
}
