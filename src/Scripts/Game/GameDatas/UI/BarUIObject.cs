/*
 * Shows a two-layer clipped bar attached to a target GameObject: the quick layer jumps straight to
 * the new value while the slow layer eases toward it, then the bar fades out and hands itself back
 * to a pooling controller. INIT either starts a fresh display or, when an animation is already
 * running, cancels the running coroutine and restarts from the new values. A fresh display parents
 * and positions the bar, fades it in, then animates. ReduceBarAnimation starts
 * DoReduceBarAnimation, which ends by calling Reset and clearing the inAnimation flag that INIT
 * checks. SetController must be called first for Reset to return the object to the pool.
 */
using System;
using System.Collections;
using AZR;
using UnityEngine;

public class BarUIObject : MonoBehaviour
{
    [SerializeField]
    private tk2dClippedSprite filledBarQuick = null;
    [SerializeField]
    private tk2dClippedSprite filledBarSlow = null;

    [Header("Interpolator")]
    [SerializeField]
    private InterpolatorCustom interpolatorFadeIn = null;



    //Variable Special
    private IEnumerator routineReduce = null;
    /// <summary>
    /// Both values are the x of clipTopRight: currentAmountBarBlue is where the slow layer starts
    /// each animation, and targetAmountBar is that start plus the change.
    /// </summary>
    private float currentAmountBarBlue = 0, targetAmountBar = 0;
    private BarUIPoolingController controller = null;
    private int idObject;
    /// <summary>
    /// True from INIT until Reset; it decides whether INIT overrides a running bar or sets up a new
    /// one.
    /// </summary>
    private bool inAnimation;
    private UnityEngine.Object connectedWith;

    private float durAnimation = 0.5f;

    public int IdObject => idObject;
    public UnityEngine.Object ConnectedWith
    {
        get { return connectedWith; }
        set { connectedWith = value; }
    }

    public void SetController(BarUIPoolingController c)
    {
        controller =c;
    }

    public void SetDuration(float dur)
    {
    }


    public void INIT(GameObject parrent, float currentAmountBar, float totalChangeBar, Vector3 customOffset, float newDur)
    {
        durAnimation = newDur;

        //Overriding
        if(inAnimation) //Overriding Process
        {
            interpolatorFadeIn.Reset();//Reset Fade 
            if(routineReduce != null) //Stop Target Change, So just change target value
            {
                // Stops the running lerp so two coroutines never write the slow layer at the same
                // time.
                StopCoroutine(routineReduce);
            }
            filledBarSlow.clipTopRight = new Vector2(targetAmountBar, 1);
            interpolatorFadeIn.Finish(); //Skip to fade end
        }
        else //New Started
        {
            //Uptade Artribute
            idObject = parrent.GetInstanceID();
            transform.SetParent(parrent.transform);
            transform.localPosition = customOffset;
            gameObject.SetActive(true);
        }
        //Set Bar static
        currentAmountBarBlue = currentAmountBar;
        // Example: current 0.8 and change -0.3 give a target of 0.5, so the quick layer is clipped
        // at 0.5 at once and the slow layer then moves from 0.8 to 0.5.
        targetAmountBar = currentAmountBarBlue + totalChangeBar;

        filledBarSlow.clipTopRight = new Vector2(currentAmountBarBlue, 1);
        filledBarQuick.clipTopRight = new Vector2(targetAmountBar, 1);

        if (inAnimation)
        {
            ReduceBarAnimation();
        }
        else
        {
            inAnimation = true;
            interpolatorFadeIn.Reset();
            // The fade-in's completion callback starts the reduce animation, so the slow layer
            // only begins moving once the bar is visible.
            interpolatorFadeIn.PlayForward(false, false, ReduceBarAnimation);
        }
    }

    void ReduceBarAnimation()
    {
        if(routineReduce != null)
        {
            routineReduce = null;
        }
        routineReduce =  DoReduceBarAnimation();
        StartCoroutine(routineReduce);
    }

    IEnumerator DoReduceBarAnimation()
    {
        float t = 0;

        while(t < durAnimation)
        {
            t += Time.deltaTime;
            
           // On the last frame t/durAnimation can pass 1; Lerp clamps it, so the slow layer ends
           // exactly on the target.
           float newTop = Mathf.Lerp(currentAmountBarBlue, targetAmountBar, t/ durAnimation);
            filledBarSlow.clipTopRight = new Vector2(newTop, 1);

            yield return null;
        }

        // A bar left above zero stays visible for one extra second, while an emptied bar starts
        // fading at once.
        if(targetAmountBar > 0)
        {
            yield return new WaitForSeconds(1);
        }

        interpolatorFadeIn.Finish();
        interpolatorFadeIn.PlayBackward(false, false, null);

        // Waits for the fade-out to finish before Reset, so the object is not returned to the pool
        // while it is still visible.
        yield return new WaitForSeconds(interpolatorFadeIn.Duration);

        Reset();
    }


    /// <summary>
    /// Clears the id, the animation flag and the routine, restores the default 0.5 s duration, and
    /// hands the object back to the controller when one is set.
    /// </summary>
    public void Reset()
    {
        idObject = 0;
        routineReduce = null;
        inAnimation = false;
        durAnimation = 0.5f;
        if (controller != null)
        {
            controller.ResetUnusedObject(this);
        }
    }
}
