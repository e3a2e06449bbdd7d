/*
 * Bed that holds one NPC at a time. Every assignment through GetNpcOnBed, whether from Set or
 * Test, calls RefreshBed so subclasses can react, and the sleep point is the bed's position plus
 * sleepOffset.
 */
using UnityEngine;

public class BedObject : MonoBehaviour
{
    [SerializeField] private Vector3 sleepOffset;

    private NPC npcOnBed;

    public void Set(NPC _npc)
    {
        GetNpcOnBed = _npc;
    }

    public void Test()
    {
        GetNpcOnBed = null;
    }

    protected virtual void RefreshBed()
    {
    }

    public NPC GetNpcOnBed
    {
        get { return npcOnBed; }
        set
        {
            npcOnBed = value;
            RefreshBed();
        }
    }

    public Vector3 GetSleepPosition { get { return transform.position + sleepOffset; } }
}
