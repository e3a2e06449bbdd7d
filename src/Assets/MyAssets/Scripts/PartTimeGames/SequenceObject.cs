using System.Collections.Generic;
using UnityEngine;

//The parcel of the sequence part time : every correct input of the sequence changes its look
public class SequenceObject : PartTimeObject
{
    private const float COMPLETE_DELAY = 0.3f;

    [SerializeField] private tk2dSprite objectSprite;
    [SerializeField] private List<string> sequenceSpriteList;//the look of the parcel, by the count of correct inputs

    [SerializeField] private Vector3 spawnPosition;
    [SerializeField] private Vector3 centerPosition;
    [SerializeField] private Vector3 exitPosition;

    //Bring a new parcel to the center
    public void Set()
    {
        ChangeSprite(0, false);

        objectSprite.transform.localPosition = spawnPosition;
        LeanTween.moveLocal(objectSprite.gameObject, centerPosition, OBJECT_MOVE_LENGTH).setOnComplete(SetObjectComplete);
    }

    //The look after _sequenceCnt correct inputs, a complete parcel leaves and the next one comes
    public void ChangeSprite(int _sequenceCnt, bool _complete)
    {
        if (sequenceSpriteList.Count > 0)
        {
            objectSprite.SetSprite(sequenceSpriteList[Mathf.Clamp(_sequenceCnt, 0, sequenceSpriteList.Count - 1)]);
        }

        if (!_complete) return;

        LeanTween.moveLocal(objectSprite.gameObject, exitPosition, OBJECT_MOVE_LENGTH).setDelay(COMPLETE_DELAY).setOnComplete(Set);
    }
}
