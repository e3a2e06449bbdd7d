/*
 * ScriptableObject asset for one emoticon: its display duration and which indexed sprites, under a
 * name prefix, make it up.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

[CreateAssetMenu(menuName = "Data/Emoticon Data", fileName = "EmoticonData_")]
public class EmoticonData : ScriptableObject
{
    public EmoticonIDEnum id;
    public float duration;
    public string prefixNameSprite;

    public List<int> indexSprites;

}
