/*
 * Fades the main background music when the main character enters this trigger zone outside night
 * time, alternating with a linked zone. isZero picks the direction, 1 to 0 or 0 to 1. A zone acts
 * only after its partner has fired, so one of the pair must start with hasTriggered set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

public class DummyVolumeBGM : MonoBehaviour
{
    public bool isZero;
    private bool isPlay;
    public bool hasTriggered;
    public DummyVolumeBGM linked;
    public float dur = 1f;
    float t;

    void OnTriggerEnter2D(Collider2D collision) 
    {
        if(TimeManager.IS_NIGHT) return;
        if (collision.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER))
        if(linked.hasTriggered)
        {
            if(isPlay == true) return;

            // Taking the flag and clearing the partner's means the next fade must come from the
            // other zone; isPlay blocks restarts while a fade runs.
            hasTriggered = true;
            linked.hasTriggered = false;
            StartCoroutine(SetVolume());
        }
    }

    IEnumerator SetVolume()
    {
        isPlay = true;
        float volumeStart = isZero ? 1 : 0;
        float volumeTarget = isZero ? 0 : 1;

        t = 0;
        while (t < dur)
        {
            t+=Time.deltaTime;
            // Lerp clamps t / dur to 1, so the last frame lands exactly on the target; with dur 0
            // the loop never runs and the volume stays as it was.
            Chemist_BGM.SET_VOLUME_BGM_MAIN(Mathf.Lerp(volumeStart, volumeTarget, t / dur));
            yield return null;
        }
        isPlay = false;
    }
}
