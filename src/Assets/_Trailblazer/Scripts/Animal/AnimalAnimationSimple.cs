/*
 * Animation settings for a simple animal: per-direction clip names, a state, a loop range and a
 * follow-on animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalAnimationSimple
{
    public float duration;

    public List<string> animUP;
    public List<string> animDO;
    public List<string> animLERE;

    public ANIMAL_ENUM.ANIMAL_STATE state;
    public Vector2 randomLoop;
    public AnimalAnimationSimple nextAnimation;

    public int GetLoop
    {
        get
        {
            if (randomLoop != Vector2.zero)
            {
                // Integer Random.Range excludes the maximum, so randomLoop (2, 5) yields 2, 3 or
                // 4. A zero vector means one loop.
                return Random.Range((int)randomLoop.x, (int)randomLoop.y);
            }
            return 1;
        }
    }
}
