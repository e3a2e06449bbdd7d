// Handles arrow FX

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a trailing sweep over the child tk2dSprite arrows: every 0.1 s up to five consecutive
/// arrows are lit with rising alpha, and the lit window moves one arrow along.
/// </summary>
public class ArrowFX : MonoBehaviour
{
    private List<tk2dSprite> arrowSpriteAr;
    /// <summary>
    /// Alpha for each slot in the lit window, filled in Start as index × 0.1, giving 0, 0.1, 0.2
    /// and so on.
    /// </summary>
    private List<float> alphaAr;

    private int arrowCnt;
    /// <summary>
    /// Exclusive end of the lit window; it runs from 0 to arrowCnt and then wraps back to 0.
    /// </summary>
    private int currentCnt;

    private float maxAlpha;

    private float delay;

    private void Start()
    {
        alphaAr = new List<float>();
        arrowSpriteAr = new List<tk2dSprite>();

        foreach (tk2dSprite item in gameObject.GetComponentsInChildren<tk2dSprite>())
        {
            arrowSpriteAr.Add(item);
        }

        arrowCnt = arrowSpriteAr.Count;

        Color c = StaticParameter.DEFAULT_COLOR;

        for (int i = 0; i < arrowCnt; i++)
        {
            c.a = 0;
            arrowSpriteAr[i].color = c;

            alphaAr.Add(i * 0.1f);
        }

        delay = 0.1f;
        currentCnt = 0;
    }

    private void Update()
    {
        Debug.Log("ARROW FX UPDATE");
        delay -= Time.deltaTime;

        if (delay <= 0)
        {
            HideAllArrow();

            delay = 0.1f;

            int count = 0;

            Color c = StaticParameter.DEFAULT_COLOR;
            // count only advances for arrows inside the range, so a window clipped at the start
            // still begins at alpha 0; e.g. with currentCnt 2, arrows 0 and 1 get alpha 0 and 0.1.
            for (int i = currentCnt - 5; i < currentCnt; i++)
            {
                if (i >= 0 && i < arrowCnt)
                {
                    c.a = alphaAr[count];
                    count++;
                    
                    arrowSpriteAr[i].color = c;
                }
            }
            currentCnt++;
            if (currentCnt > arrowCnt)
            {
                currentCnt = 0;
            }
        }
    }

    private void HideAllArrow()
    {
        Color c = StaticParameter.DEFAULT_COLOR;
        for (int i = 0; i < arrowCnt; i++)
        {
            c.a = 0;
            arrowSpriteAr[i].color = c;
        }
    }
}
