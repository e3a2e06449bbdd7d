/*
 * Cycles three arrow objects to show one, two, then three arrows, changing every 0.1 s of unscaled
 * time while active. Show resets to a single arrow and starts the cycle, and Hide turns all three
 * off. Both return early when already in the requested state, so repeated calls do not restart the
 * animation.
 */
using UnityEngine;

public class FastForwardArrow : MonoBehaviour
{
    enum FastForwardArrowState
    {
        NONE,
        ARROW_1,
        ARROW_2,
        ARROW_3
    }

    FastForwardArrowState animationState;

    /// <summary>
    /// Needs at least three entries, since indexes 0 to 2 are used directly.
    /// </summary>
    [SerializeField] GameObject[] arrowPool = default;
    
    /// <summary>
    /// Seconds elapsed in the current state, reset at each switch.
    /// </summary>
    float arrowSpeed = 0;
    float stateLength = 0;

    bool isActive = false;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!isActive)
            return;

        arrowSpeed += Time.unscaledDeltaTime;

        switch (animationState)
        {
            // When its 0.1 s ends, each state shows the arrow count of the next step: ARROW_1 goes
            // to two, ARROW_2 to three, and ARROW_3 to one, then back to ARROW_1, giving a 0.3 s
            // loop.
            case FastForwardArrowState.ARROW_1:
                if(arrowSpeed >= stateLength)
                {
                    arrowPool[0].SetActive(true);
                    arrowPool[1].SetActive(true);
                    arrowPool[2].SetActive(false);
                    arrowSpeed = 0;
                    animationState = FastForwardArrowState.ARROW_2;
                }
                break;
            case FastForwardArrowState.ARROW_2:
                if (arrowSpeed >= stateLength)
                {
                    arrowPool[0].SetActive(true);
                    arrowPool[1].SetActive(true);
                    arrowPool[2].SetActive(true);
                    arrowSpeed = 0;
                    animationState = FastForwardArrowState.ARROW_3;
                }
                break;
            case FastForwardArrowState.ARROW_3:
                if (arrowSpeed >= stateLength)
                {
                    arrowPool[0].SetActive(true);
                    arrowPool[1].SetActive(false);
                    arrowPool[2].SetActive(false);
                    arrowSpeed = 0;
                    animationState = FastForwardArrowState.ARROW_1;
                }
                break;
        }
    }
    
    public void Show()
    {
        if (isActive)
            return;

        for(int i = 0; i < 3; i++)
        {
            arrowPool[i].SetActive(false);
        }

        arrowPool[0].SetActive(true);

        arrowSpeed = 0;
        // Time each arrow count stays on screen.
        stateLength = 0.1f;
        isActive = true;

        animationState = FastForwardArrowState.ARROW_1;
    }

    public void Hide()
    {
        if (!isActive)
            return;

        for (int i = 0; i < 3; i++)
        {
            arrowPool[i].SetActive(false);
        }

        isActive = false;

        animationState = FastForwardArrowState.NONE;
    }
}
