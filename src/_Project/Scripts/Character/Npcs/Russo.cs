/*
 * When Russo finishes the ACTION6 animation, birds are called with an index picked by which of two
 * fixed swing seats is nearer to him.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;
using NPCEnum;

public class Russo : NPC
{
    private List<Vector3> chairPositions;

    protected override void Awake()
    {
        base.Awake();
        // Subscribed after base.Awake so that characterAnimation is available.
        characterAnimation.OnCompleteAnimation += CallBird;
    }

    private void CallBird()
    {
        if (characterAnimation.CurrentAnimation != TypeAnimation.ACTION6)
        {
            return;
        }

        float distance1 = Vector3.Distance(POSITION, chairPositions[0]);
        float distance2 = Vector3.Distance(POSITION, chairPositions[1]);

        // A tie picks the second seat, because only a strictly smaller distance selects the first.
        if (distance1 < distance2)
        {
            BirdManager.Instance.Call_Birds(0);
        }
        else
        {
            BirdManager.Instance.Call_Birds(22);
        }
    }

    public Russo()
    {
        chairPositions = new List<Vector3>();
        chairPositions.Add(new Vector3(-2178, -910, -91)); // 왼쪽 그네 의자
        chairPositions.Add(new Vector3(-1708, -910, -91)); // 오른쪽 그네 의자
    }
}
