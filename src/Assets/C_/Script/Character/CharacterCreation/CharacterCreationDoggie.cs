using System.Collections.Generic;
using UnityEngine;

public class CharacterCreationDoggie : MonoBehaviour
{
    private int counter;

    private float t;

    public CharacterAnimationDoggy anim;

    /// <summary>
    /// Bark is listed twice, so it is picked more often.
    /// </summary>
    private List<GlobalEnum.TypeAnimation> listAnim = new List<GlobalEnum.TypeAnimation>()
    {
        GlobalEnum.TypeAnimation.Dogie_Bark,
        GlobalEnum.TypeAnimation.Dogie_Grooming,
        GlobalEnum.TypeAnimation.Dogie_Idle,
        GlobalEnum.TypeAnimation.Dogie_Bark,
    };

    private GlobalEnum.TypeAnimation curTypeAnim;

    public Vector2 randomChangeAnim;

    private const float durPerAnim = 0.6f;

    private void Start()
    {
        anim.INIT(null);
        curTypeAnim = GlobalEnum.TypeAnimation.Dogie_Idle;
        // The int overload of Random.Range excludes the max. For (2,5), counter is 2 to 4, which
        // means 1.2 to 2.4 s before the next switch.
        counter = Random.Range((int)randomChangeAnim.x, (int)randomChangeAnim.y);

        // Removes the current anim so the list holds only the other candidates.
        listAnim.Remove(curTypeAnim);
    }

    private void Update()
    {
        t += Time.deltaTime;

        if (t > counter * durPerAnim)
        {
            counter = Random.Range((int)randomChangeAnim.x, (int)randomChangeAnim.y);
            SwitchAvailableAnim();
            anim.PlayAnimation(curTypeAnim);

            t = 0;
        }

        anim.UPDATE();
    }

    /// <summary>
    /// This function used to make sure
    /// Current anim, is not the same as previous 
    /// 
    /// How this is work is,
    /// Previous Anim will be add into the list
    /// Then if the anim chossed is same as before
    /// It will remove correctly
    /// 
    /// Will not crash, since te Animation list, the result is same as before
    /// </summary>
    private void SwitchAvailableAnim()
    {
        int totalAvailableAnim = listAnim.Count;

        // The pick is swapped with the current anim, so Count never changes and this index is
        // always valid.
        int intToGet = Random.Range(0, totalAvailableAnim);
        GlobalEnum.TypeAnimation previouslyAnim = listAnim[intToGet];

        listAnim.Add(curTypeAnim);
        listAnim.Remove(previouslyAnim);

        curTypeAnim = previouslyAnim;
    }
}
