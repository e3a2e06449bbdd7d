/*
 * Base class for 2D trigger zones that reacts only to colliders whose GameObject has a
 * MainCharacter component, passing them to virtual hooks that subclasses override. Unity's enter
 * callback maps to Collide, the per-physics-step stay callback to Enter, and exit to Exit. As a
 * result, Enter runs repeatedly while the character stays inside.
 */
using UnityEngine;
using DG.Tweening;
public class TriggerObject : MonoBehaviour
{
    private Collider2D collider;
    private CircleCollider2D circleCol;

    protected float maxDistance;

    private void Awake()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        MainCharacter mainChara = collision.gameObject.GetComponent<MainCharacter>();
        if(mainChara != null)
        {
            Collide(mainChara);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        MainCharacter mainChara = collision.gameObject.GetComponent<MainCharacter>();
        if(mainChara != null)
        {
            Exit(mainChara);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        MainCharacter mainChara = collision.gameObject.GetComponent<MainCharacter>();
        if(mainChara != null)
        {
            Enter(mainChara);
        }
    }

    protected virtual void Enter(MainCharacter _character)
    {

    }

    protected virtual void Exit(MainCharacter _character)
    {

    }

    protected virtual void Collide(MainCharacter _character)
    {

    }
}
