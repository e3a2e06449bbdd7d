using System.Collections.Generic;
using UnityEngine;

//The object to sort of the separate part time : it belongs to the left (0) or to the right (1)
public class SeparateObject : PartTimeObject
{
    [SerializeField] private tk2dSprite objectSprite;
    [SerializeField] private List<string> leftObjectSpriteList;//sprites of the objects of the left side
    [SerializeField] private List<string> rightObjectSpriteList;//sprites of the objects of the right side

    [SerializeField] private Vector3 spawnPosition;
    [SerializeField] private Vector3 centerPosition;
    [SerializeField] private Vector3 leftPosition;
    [SerializeField] private Vector3 rightPosition;

    private int objectID;

    //Bring a new object to the center
    public void SetObject()
    {
        objectID = Random.Range(0, 2);

        List<string> _spriteList = objectID == 0 ? leftObjectSpriteList : rightObjectSpriteList;
        if (_spriteList.Count > 0)
        {
            objectSprite.SetSprite(_spriteList[Random.Range(0, _spriteList.Count)]);
        }

        objectSprite.gameObject.SetActive(true);
        objectSprite.transform.localPosition = spawnPosition;
        LeanTween.moveLocal(objectSprite.gameObject, centerPosition, OBJECT_MOVE_LENGTH).setOnComplete(SetObjectComplete);
    }

    //Move the object to the left (0) or the right (1), then bring the next one
    public void MoveObject(int _side)
    {
        Vector3 _destination = _side == 0 ? leftPosition : rightPosition;
        LeanTween.moveLocal(objectSprite.gameObject, _destination, OBJECT_MOVE_LENGTH).setOnComplete(SetObject);
    }

    public int GetObjectID { get { return objectID; } }
}
