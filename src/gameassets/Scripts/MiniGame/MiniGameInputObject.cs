/*
 * Holds an input ID plus sprite and input lists for an input object. Only inputID is visible to
 * subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameInputObject : MonoBehaviour {
    [SerializeField] private MiniGameInputSpriteDict miniGameInputSpriteDict;
    private System.Collections.Generic.List<tk2dBaseSprite> miniGameInputSpriteList;
    private List<MiniGameEnum.MiniGameInputID> miniGameInputList;

    protected MiniGameEnum.MiniGameInputID inputID;
}
