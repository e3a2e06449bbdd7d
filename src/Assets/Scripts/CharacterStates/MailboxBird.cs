/*
 * Switches a mailbox bird between idle and dance animations on random timers. The first switch
 * comes after 10 to 14 whole seconds, and each later one after 2 to 11, because the int overload
 * of Random.Range excludes its maximum. whichanim starts false, so the bird starts idle.
 */
using UnityEngine;
using TK2DROOT;

public class MailboxBird : MonoBehaviour
{
    public tk2dSpriteAnimator mailboxBirdAnim;
    private string danceAnim;
    private float currentDelay;
    private float maxDelay;
    private bool whichanim;

    // Start is called before the first frame update
    void Start()
    {
        maxDelay = Random.Range(10, 15);
        currentDelay = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentDelay >= maxDelay)
        {
            whichanim = !whichanim;
            maxDelay = Random.Range(2, 12);
            currentDelay = 0;
        }
        else
        {
            currentDelay += Time.deltaTime;
        }

        // Play is called every frame with whichever clip the flag selects.
        if(whichanim == true)
        {
            mailboxBirdAnim.Play("MAILBOX_BIRD_DANCE");
        }
        else
        {
            mailboxBirdAnim.Play("MAILBOX_BIRD_IDLE");
        }
    }
}
