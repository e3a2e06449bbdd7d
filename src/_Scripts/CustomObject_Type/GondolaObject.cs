/*
 * Moves a gondola car between leftPosition and rightPosition. On interaction, the player's x
 * compared with a fixed midpoint picks the starting side. The matching recurring gondola event
 * plays, the car snaps to that side's end, and MoveGondola eases it across using the animation
 * curve. Only gondolaObject is moved here; the player is not reparented. The saved move sound runs
 * from just before the ride until it ends, inside the same coroutine.
 */
using System.Collections;
using UnityEngine;

public class GondolaObject : MonoBehaviour, IInteractiveObject
{
    /// <summary>
    /// World x dividing the two sides. A player at x = 2400 starts from RIGHT; one at 2300 or less
    /// starts from LEFT.
    /// </summary>
    readonly float POS_GONDOLA_MIDDLE = 2300;
    [SerializeField] float duration = 0;
    [SerializeField] float delayMove = 0;
    [SerializeField] float delaySfxMove = 0;
    [SerializeField] GlobalEnum.GONDOLA_STATE state = GlobalEnum.GONDOLA_STATE.LEFT;

    [SerializeField] Vector3 leftPosition = Vector3.zero;
    [SerializeField] Vector3 rightPosition = Vector3.zero;

    [SerializeField] Transform gondolaObject = null;

    [SerializeField] AnimationCurve curve;
    
    [SerializeField] private GameObject extraInfo;

    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    Transform defaultParrent;
    /// <summary>
    /// Elapsed ride time, reset to 0 after each ride.
    /// </summary>
    float t = 0;

    void Start() {
       defaultParrent =  PlayerCharacter.Instance.transform.parent;
    }

    #region Interactive Functional
    public void Interact(MainCharacter chara)//interact with main character
    {
        // State is recomputed here on every interaction, so the serialized value is overwritten
        // before MoveGondola ever reads it.
        state = PlayerCharacter.Instance.POSITION.x > POS_GONDOLA_MIDDLE ? GlobalEnum.GONDOLA_STATE.RIGHT : GlobalEnum.GONDOLA_STATE.LEFT;

        if (state == GlobalEnum.GONDOLA_STATE.LEFT)
        {
            ChemistEventManager.PLAY_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_RECUR_MCGONDOLAFROMLEFT);
            // The car snaps to the player's side, so each ride starts there whatever position the
            // car held.
            gondolaObject.localPosition = leftPosition;
        }
        else
        {
            ChemistEventManager.PLAY_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_RECUR_MCGONDOLAFROMRIGHT);
            gondolaObject.localPosition = rightPosition;
        }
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
        yield return new WaitForSeconds(delayMove);
        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Object_Gondola_Move_Trigger, PlayerCharacter.Instance.gameObject);
        yield return new WaitForSeconds(delaySfxMove);
        Chemist_SFX.PLAY_SFX_SAVED(AudioEnum.SFXID.SFX_Object_Gondola_Move, PlayerCharacter.Instance.gameObject);

        while (t < duration)
        {
            t += Time.deltaTime;
            if (state == GlobalEnum.GONDOLA_STATE.LEFT)
            {
                // curve.Evaluate remaps the linear progress t/duration. Lerp clamps the result, so
                // a curve ending at 1 leaves the car exactly at the far end.
                gondolaObject.localPosition = Vector3.Lerp(leftPosition, rightPosition, curve.Evaluate(t / duration));
            }
            else if (state == GlobalEnum.GONDOLA_STATE.RIGHT)
            {
                gondolaObject.localPosition = Vector3.Lerp(rightPosition, leftPosition, curve.Evaluate(t / duration));
            }

            yield return null;
        }

        // Stopped only after the loop, so the move sound covers the whole ride.
        Chemist_SFX.STOP_SFX_SAVED(AudioEnum.SFXID.SFX_Object_Gondola_Move, PlayerCharacter.Instance.gameObject);
        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Object_Gondola_Move_Trigger, PlayerCharacter.Instance.gameObject);
        // Reset so the next ride starts from t = 0.
        t = 0;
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
    #endregion

    #region Interface Implementations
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
