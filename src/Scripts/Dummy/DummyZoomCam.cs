/*
 * Zooms the Cinemachine camera between orthographic sizes 180 and 270 when any collider enters
 * this trigger, out or in depending on isZoomOut. The custom interpolator is played forward or
 * backward to match. A zoom starts only when the size sits exactly at its starting value, so
 * entering mid-zoom does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using AZR;

public class DummyZoomCam : MonoBehaviour
{
    public bool isZoomOut;
    public CinemachineVirtualCamera ingameVCam;

    public InterpolatorCustom interpolatorCustom;

    public float duration;

    void OnTriggerEnter2D(Collider2D collision) 
    {
        if(isZoomOut)
        {
            // The exact float comparison holds because the coroutines end on Lerp's clamped
            // endpoint, exactly 270 or 180.
            if(ingameVCam.m_Lens.OrthographicSize == 180)
            {
                interpolatorCustom.Reset();
                interpolatorCustom.PlayForward();

                StartCoroutine(TestZoomOut());
            }
        }
        else
        {
            if(ingameVCam.m_Lens.OrthographicSize == 270)
            {
                interpolatorCustom.Finish();
                interpolatorCustom.PlayBackward();

                StartCoroutine(TestZoomIn());
            }
        }
    }

    IEnumerator TestZoomOut()
    {
        float t = 0;
        while (t < duration)
        {
            t+=Time.deltaTime;
            // Linear in time: with duration 2, the size at t = 1 is 225.
            float xz = Mathf.Lerp(180, 270, t / duration);
            ingameVCam.m_Lens.OrthographicSize = xz;
            yield return null;
        }
    }
    IEnumerator TestZoomIn()
    {
        float t = 0;
        while (t < duration)
        {
            t+=Time.deltaTime;
            float xz = Mathf.Lerp(270, 180, t / duration);
            ingameVCam.m_Lens.OrthographicSize = xz;
            yield return null;
        }
    }
}
