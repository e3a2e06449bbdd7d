/*
 * Drives a shield or armor animator through crack stages as a ratio rises, and shakes it briefly
 * after each change. INIT picks the animator and thresholds, and ChangeState fires triggers by
 * band. UPDATE runs the shake timer and then settles the position.
 */
using UnityEngine;

public class EnemyShield : MonoBehaviour
{
    public Animator animShield;
    public Animator animArmor;
    public Animator anim;

    Enemy enemy;

    public float shakeMagnitude;
    public float durShake;
    float tShake;

    public bool updateEditor;
    bool stopShake;
    public bool isShield;

    float oneThirdPercent;
    float twoThirdPercent;
    float maxPercent;
    string param;

    public void INIT(bool _isShield, Enemy _enemy)
    {
        isShield = _isShield;
        anim = isShield ? animShield : animArmor;
        enemy = _enemy;
        oneThirdPercent = 0.33f;
        twoThirdPercent = 0.66f;
        maxPercent = 1;
        param = "NONE";
    }

    public void ChangeState(float percent)
    {
        // Bands: [0.33, 0.66) fires Fase2, [0.66, 1) fires Fase3, and 1 or above fires Crack;
        // below 0.33 nothing fires. E.g. 0.5 fires Fase2 once, since param blocks repeats.
        if (percent >= oneThirdPercent && percent < twoThirdPercent)
        {
            if (param != "Fase2")
            {
                param = "Fase2";

                anim.SetTrigger(param);
            }
        }
        else if (percent >= twoThirdPercent && percent < maxPercent)
        {
            if (param != "Fase3")
            {
                param = "Fase3";

                anim.SetTrigger(param);
            }
        }
        else if (percent >= maxPercent)
        {
            // Crack has no repeat guard, so every call at 1 or above replays the trigger and
            // sound.
            param = "Crack";
            Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Impact_Shield_Armor_Break, this.gameObject);
            anim.SetTrigger(param);
        }

        // Each call restarts the shake, whatever band was hit.
        tShake = 0;
        stopShake = false;
    }

    public void UPDATE()
    {
        if (tShake < durShake)
        {
            tShake += Time.deltaTime;
            FungsiJagat.Shake(anim.transform, Vector3.zero, shakeMagnitude);
        }
        else
        {
            if (!stopShake)
            {
                stopShake = true;
                // Settles once, zeroing the animator's local position after the shake.
                anim.transform.localPosition = Vector3.zero;
            }
        }

        // Inspector toggle that restarts the shake and clears itself.
        if (updateEditor)
        {
            tShake = 0;
            stopShake = false;
            updateEditor = false;
        }
    }

    public void Reset()
    {
        // Clearing param lets Fase2 and Fase3 fire again.
        param = "NONE";
        anim.SetTrigger("Reset");
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
