/*
 * Switches between a default graphic and an active warning graphic depending on whether any
 * disease is active. It refreshes on every day start and every disease update, through static
 * events subscribed in Awake and removed in OnDestroy. At day start, a pending new-patient flag
 * also schedules a warning sound after warningDelay, which stops after warningDuration.
 */
using UnityEngine;

public class DiseaseWarningHUD : MonoBehaviour
{
    [SerializeField]
    private GameObject defaultState;

    [SerializeField]
    private GameObject activeState;

    [SerializeField]
    private float warningDelay;

    [SerializeField]
    private float warningDuration;

    [SerializeField]
    private AudioEnum.SFXID warningSFX;

    void Awake()
    {
        TimeManager.OnDayStart += OnDayStart;
        DiseaseDataManager.OnDiseaseUpdate += OnDiseaseUpdate;
    }

    void OnDestroy()
    {
        TimeManager.OnDayStart -= OnDayStart;
        DiseaseDataManager.OnDiseaseUpdate -= OnDiseaseUpdate;
    }

    private void OnDayStart(object s, System.EventArgs e)
    {
        bool hasActiveDisease = DiseaseDataManager.GET_ALL_ACTIVE_DISEASE_DATA.Count > 0;
        defaultState.SetActive(!hasActiveDisease);
        activeState.SetActive(hasActiveDisease);

        if(DiseaseDataManager.GOT_NEW_PATIENT)
        {
            // The flag is cleared first so later day starts do not replay the warning for the same
            // patient.
            DiseaseDataManager.GOT_NEW_PATIENT = false;
            LeanTween.delayedCall(warningDelay, PlayWarningSFX);
        }
    }

    private void PlayWarningSFX()
    {
        Chemist_SFX.PLAY_SFX_SAVED(warningSFX, gameObject);

        // The 0-to-1 value tween moves nothing visible; it acts as a warningDuration timer whose
        // completion stops the sound.
        LeanTween.value(gameObject, 0f, 1f, warningDuration)
                .setOnComplete(() =>
                {
                    Chemist_SFX.STOP_SFX_SAVED(warningSFX, gameObject);
                });
    }

    private void OnDiseaseUpdate(object s, System.EventArgs e)
    {
        bool hasActiveDisease = DiseaseDataManager.GET_ALL_ACTIVE_DISEASE_DATA.Count > 0;
        defaultState.SetActive(!hasActiveDisease);
        activeState.SetActive(hasActiveDisease);
    }
}
