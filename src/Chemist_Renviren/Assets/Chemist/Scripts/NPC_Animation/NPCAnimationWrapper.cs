/*
 * Asset and serialised types that map each NPC's animation types to alias names. The NPC ID and
 * the animation type are stored as strings; their properties parse them on read, falling back to
 * NONE, and store the enum name on write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "EditorAnimationAlias", menuName = "Chemist/AnimationAlias")]
public class EditorAnimationAliasSO : ScriptableObject
{
    public List<NPCAnimationWrapper> npcAnimAliasList;
}

[Serializable]
public class NPCAnimationWrapper
{
    [HideInInspector]
    public string npcID;
    public List<NPCAnimationAlias> npcAnimationAlias;

    /// <summary>
    /// An unrecognised npcID string reads as NONE; setting the property stores the enum's name.
    /// </summary>
    public NPCEnum.NpcID GetNpcID
    {
        get
        {
            NPCEnum.NpcID _npcID;
            if (Enum.TryParse(npcID, out _npcID))
            {
                return _npcID;
            }
            else
                return NPCEnum.NpcID.NONE;
        }
        set
        {
            npcID = value.ToString();
        }
    }

}

[Serializable]
public class NPCAnimationAlias
{
    [HideInInspector]
    public string animType;
    public string animAlias;

    public GlobalEnum.TypeAnimation AnimType
    {
        get
        {
            GlobalEnum.TypeAnimation _typeAnim;
            if (Enum.TryParse(animType, out _typeAnim))
            {
                return _typeAnim;
            }
            else
                return GlobalEnum.TypeAnimation.NONE;
        }
        set
        {
            animType = value.ToString();
        }
    }

}

/// <summary>
/// Plain result holder for one NPC, one animation type and its alias.
/// </summary>
public class NPCAnimationResult
{
    public NPCEnum.NpcID npcID;
    public GlobalEnum.TypeAnimation anim;
    public string alias;
}
