/*
 * Moves an elevator between topPosition and bottomPosition with the player riding along. Interact
 * disables the collider, switches controls to OBSTACLE, parents the player to the elevator and
 * starts MoveGondola. That coroutine lerps the local position over duration seconds, flips the
 * TOP/BOTTOM state and moves the collider offset to match. It then restores the player's parent
 * recorded in Start, returns GAME control and re-enables the collider. PlaySfx runs alongside on
 * its own timers, independent of the ride length.
 */
using System.Collections;
using UnityEngine;

public class ElevatorObject : MonoBehaviour, IInteractiveObject
{
    [SerializeField] float duration = 0;
    /// <summary>
    /// Where the elevator currently rests; MoveGondola flips it after each completed ride.
    /// </summary>
    [SerializeField] GlobalEnum.ELEVATOR_STATE state = GlobalEnum.ELEVATOR_STATE.TOP;

    [SerializeField] Vector3 topPosition = Vector3.zero;
    [SerializeField] Vector3 bottomPosition = Vector3.zero;

    [Header("Collider")]
    [SerializeField] BoxCollider2D collider = null;
    [SerializeField] Vector2 offsetColliderTop;
    [SerializeField] Vector2 offsetColliderBottom;

    [SerializeField] private GameObject extraInfo;

    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    Transform defaultParrent;
    /// <summary>
    /// Elapsed ride time, kept across frames of MoveGondola and reset to 0 when a ride ends.
    /// </summary>
    float t = 0;

    /// <summary>
    /// Seconds between the interaction and the start of movement.
    /// </summary>
    public float delayMove;
    public float delaySfxPlay = 0.1f;
    public float delaySfxMove = 0.1f;

    void Start()
    {
        defaultParrent = PlayerCharacter.Instance.transform.parent;
        // Places the collider for the serialized starting state.
        SetOffsetCollider();
    }

    #region Interactive Functional
    public void Interact(MainCharacter chara)//interact with main character
    {
        // The collider stays off for the whole ride and comes back on only at the end of
        // MoveGondola.
        collider.enabled = false;
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.OBSTACLE);
        // As a child of the elevator, the player moves with each change to the elevator's local
        // position.
        PlayerCharacter.Instance.transform.SetParent(transform);
        StartCoroutine(MoveGondola());
    }

    public void SelectInteractible(bool selected)//select this object
    {
        if (selected)
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(true);
            }
        }
        else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }
        }
    }

    #endregion

    #region Internal Functional
    IEnumerator MoveGondola()
    {
        StartCoroutine(PlaySfx());

        yield return new WaitForSeconds(delayMove);

        // With duration 2, t/duration climbs from 0 to 1 over about two seconds. The last frame
        // can push t past duration, but Vector3.Lerp clamps the factor, so the end position is
        // exact. With duration 0 the loop never runs and only the state flips.
        while (t < duration)
        {
            t += Time.deltaTime;
            if (state == GlobalEnum.ELEVATOR_STATE.TOP)
            {
                transform.localPosition = Vector3.Lerp(topPosition, bottomPosition, t / duration);
            }
            else if (state == GlobalEnum.ELEVATOR_STATE.BOTTOM)
            {
                transform.localPosition = Vector3.Lerp(bottomPosition, topPosition, t / duration);
            }
            yield return null;
        }
        t = 0f;
        // Flips after the move so the next ride goes the other way.
        state = state == GlobalEnum.ELEVATOR_STATE.BOTTOM ? GlobalEnum.ELEVATOR_STATE.TOP : GlobalEnum.ELEVATOR_STATE.BOTTOM;
        SetOffsetCollider();
        PlayerCharacter.Instance.transform.SetParent(defaultParrent);
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
        collider.enabled = true;
    }


    /// <summary>
    /// Plays the trigger sound and starts the saved move sound after delaySfxPlay. It stops the
    /// move sound after delaySfxMove more seconds and plays the trigger sound again. With the
    /// defaults of 0.1 and 0.1, the move sound lasts about 0.1 seconds whatever the ride duration.
    /// </summary>
    IEnumerator PlaySfx()
    {
        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Object_Lift_Move_Trigger, PlayerCharacter.Instance.gameObject);
        yield return new WaitForSeconds(delaySfxPlay);
        Chemist_SFX.PLAY_SFX_SAVED(AudioEnum.SFXID.SFX_Object_Lift_Move, PlayerCharacter.Instance.gameObject);
        yield return new WaitForSeconds(delaySfxMove);
        Chemist_SFX.STOP_SFX_SAVED(AudioEnum.SFXID.SFX_Object_Lift_Move, PlayerCharacter.Instance.gameObject);
        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Object_Lift_Move_Trigger, PlayerCharacter.Instance.gameObject);
    }


    private void SetOffsetCollider()
    {
        // The offset follows the resting state: offsetColliderTop at the top, offsetColliderBottom
        // otherwise.
        if (state == GlobalEnum.ELEVATOR_STATE.TOP)
        {
            collider.offset = offsetColliderTop;
        }
        else
        {
            collider.offset = offsetColliderBottom;
        }
    }
    #endregion

    #region Interface Implementations

    /// <summary>
    /// Empty; calling these does nothing.
    /// </summary>
    public void OnTriggerEnter()
    {
    }
    public void OnTriggerExit()
    {
    }
    public bool IsInteractable()
    {
        return true;
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return name;
    }

    #endregion
}
