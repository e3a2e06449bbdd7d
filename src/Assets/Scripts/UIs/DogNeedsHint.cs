/*
 * Shows a looping dog hint animation while the dog is hungry or wants petting, and rotates between
 * the two clips when both needs are active. activeAnimList holds the needs still pending: need
 * callbacks add or remove entries, and OnFinish alternates clips. Init must be called to clear
 * that state and, once a DogieManager instance exists, to subscribe to its pet and hungry events
 * and to the animator's finish event.
 */
using System.Collections.Generic;
using UnityEngine;

public class DogNeedsHint : MonoBehaviour
{
    private const string DOG_HUNGRY = "UI_ANIM_DOG_HUNGRY";
    private const string DOG_PET = "UI_ANIM_DOG_PET";

    [SerializeField]
    private Cynobex.SpritedowAnimator.SpriteAnimator dogAnim;

    private bool assignEvent;
    private List<string> activeAnimList;

    public void Init()
    {
        DogieManager dogieManager = DogieManager.Instance;
        if (activeAnimList == null)
        {
            this.activeAnimList = new List<string>();
        }
        else
        {
            activeAnimList.Clear();
        }

        this.dogAnim.Stop();
        this.dogAnim.gameObject.SetActive(false);

        if (dogieManager != null)
        {
            // assignEvent stops repeated Init calls from subscribing twice; if no instance existed
            // yet, a later Init can still subscribe.
            if (!assignEvent)
            {
                DogieManager dogieMgr = DogieManager.Instance;
                dogieMgr.dogiePet.OnPet += OnDogiePet;
                dogieMgr.dogieHungry.OnHungry += OnDogieHungry;
                this.dogAnim.onFinish.AddListener(OnFinish);
                assignEvent = true;
            }
        }
    }

    private void OnDogiePet(bool isComplete)
    {
        if (isComplete)
        {
            CheckComplete(DOG_PET);
            return;
        }

        // The Contains check keeps each need in the list once, so the list never holds more than
        // two entries.
        if (!activeAnimList.Contains(DOG_PET))
        {
            this.activeAnimList.Add(DOG_PET);
        }
        this.dogAnim.gameObject.SetActive(true);
        this.dogAnim.PlayStartingAtFrame(DOG_PET, 0, false, false, Cynobex.SpritedowAnimator.LoopType.repeat);
    }

    private void OnDogieHungry(bool isComplete)
    {
        if (isComplete)
        {
            CheckComplete(DOG_HUNGRY);
            return;
        }

        if (!activeAnimList.Contains(DOG_HUNGRY))
        {
            this.activeAnimList.Add(DOG_HUNGRY);
        }
        this.dogAnim.gameObject.SetActive(true);
        this.dogAnim.PlayStartingAtFrame(DOG_HUNGRY, 0, false, false, Cynobex.SpritedowAnimator.LoopType.repeat);
    }

    /// <summary>
    /// With both needs pending, this plays whichever clip is not current; for example, list [PET,
    /// HUNGRY] with HUNGRY playing switches to PET.
    /// </summary>
    private void OnFinish()
    {
        if (this.activeAnimList.Count > 1)
        {
            string playAnim;
            if (this.dogAnim.CurrentAnimation.ToString() == this.activeAnimList[0])
            {
                playAnim = this.activeAnimList[1];
            }
            else
            {
                playAnim = this.activeAnimList[0];
            }
            this.dogAnim.PlayStartingAtFrame(playAnim, 0, false, false, Cynobex.SpritedowAnimator.LoopType.repeat);
        }
    }

    private void CheckComplete(string removedAnim)
    {
        if (this.activeAnimList.Contains(removedAnim))
        {
            this.activeAnimList.Remove(removedAnim);
        }

        // If another need remains, switch to it only when the removed clip was the one playing;
        // with none left, stop and hide the animator.
        if (this.activeAnimList.Count > 0)
        {
            if (this.dogAnim.CurrentAnimation.ToString() == removedAnim)
            {
                this.dogAnim.PlayStartingAtFrame(this.activeAnimList[0], 0, false, false, Cynobex.SpritedowAnimator.LoopType.repeat);
            }
            return;
        }

        this.dogAnim.Stop();
        this.dogAnim.gameObject.SetActive(false);
    }
}
