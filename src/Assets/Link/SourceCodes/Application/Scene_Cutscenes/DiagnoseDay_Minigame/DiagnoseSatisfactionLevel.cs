/*
 * Shows satisfaction points as an arrow on a bar, with x equal to the current share of targetSP
 * times 70 (10 times SATISFY_LEVEL_OFFSET). Set places the arrow directly. SetSatisfactionLevel
 * applies a change with an icon bounce, a looping sound and a tween, and clamps the result to the
 * range 0 through targetSP.
 */
using UnityEngine;


public class DiagnoseSatisfactionLevel : MonoBehaviour
{

    [SerializeField] private GameObject angryIcon, happyIcon, satisfyArrow;
    
    private int currentSP;
    private int targetSP;
    private readonly float SATISFY_LEVEL_OFFSET = 7;
    
    private readonly float LOCAL_Y_ANIM = -52;
    
    [SerializeField] private AudioEnum.SFXID barIncreaseSFX;
    [SerializeField] private AudioEnum.SFXID barDecreaseSFX;

    public void Set(int _currentSP, int _targetSP)
    {
        currentSP = _currentSP;
        targetSP = _targetSP;
        
        Vector3 back = satisfyArrow.transform.localPosition;

        // Example: 3 of 10 gives 0.3 and x 21. A targetSP of 0 makes this float division give
        // infinity or NaN.
        float percentage = (float)currentSP / (float)targetSP;
        
        back.x = percentage * 10 * SATISFY_LEVEL_OFFSET;
        satisfyArrow.transform.localPosition = back;
    }

    public void SetSatisfactionLevel(int _value)
    {
        if(_value < 0)
        {
            Chemist_SFX.PLAY_SFX_SAVED(barDecreaseSFX, gameObject);
            LeanTween.moveLocalY(angryIcon.gameObject, LOCAL_Y_ANIM, 0.1f).setLoopPingPong(3);
        }
        else if(_value > 0)
        {
            Chemist_SFX.PLAY_SFX_SAVED(barIncreaseSFX, gameObject);
            LeanTween.moveLocalY(happyIcon.gameObject, LOCAL_Y_ANIM, 0.1f).setLoopPingPong(3);
        }
        
        // Duration uses the unclamped change at 0.1s per point: with current 8, target 10 and a
        // change of +4 the tween takes 0.4s and ends clamped at 10, x 70. A zero change plays no
        // icon or sound, and the arrow jumps after the 0.5s delay.
        int target = currentSP + _value;

        float time = Mathf.Abs(currentSP - target) * 0.1f;
        
        if(target <= 0)
            target = 0;
        else if(target >= targetSP)
            target = targetSP;
        
        float offset = ((float)target / (float)targetSP) * 10 * SATISFY_LEVEL_OFFSET;

        LeanTween.moveLocalX(satisfyArrow.gameObject, offset, time).setDelay(0.5f).setOnComplete(() =>
        {
            Chemist_SFX.STOP_SFX_SAVED(barIncreaseSFX, gameObject);
            Chemist_SFX.STOP_SFX_SAVED(barDecreaseSFX, gameObject);
        });
        
        // Updated at once, before the tween ends, so the properties already report the new value.
        currentSP = target;
    }
    
    #region PROPERTIES
    public int GetSatisfactionLevel
    {
        get{return currentSP;}
    }
    public float GetSatisfactionPercentage
    {
        get{return (float)currentSP / (float)targetSP;}
    }
    #endregion

}
