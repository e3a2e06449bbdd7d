/*
 * Drives rumble on the first XInput gamepad through a scene singleton. PlayVibration starts a
 * coroutine that sets both motor speeds, waits the given seconds and then zeroes them, unless the
 * vibration setting is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;

public class VibrationManager : MonoBehaviour
{
    public static VibrationManager Instance;

    Coroutine routine;

    bool isPlay;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }




    public void PlayVibration(float leftVibration, float rightVibration, float duration)
    {


        if (SettingsManager.GET_SETTING_DATA.VIBRATION == 0)
            return;

        // Stopping first zeroes the motors and ends the old timer, so only the latest request
        // decides when the rumble stops.
        if (routine != null)
            StopVibration();

        routine = StartCoroutine(VibrationRoutine(leftVibration, rightVibration, duration));
    }

    public void StopVibration()
    {
        if (routine != null)
        {
            StopCoroutine(routine);
            GamePad.SetVibration(PlayerIndex.One, 0, 0);
            routine = null;
            isPlay = false;
        }
    }


    IEnumerator VibrationRoutine(float leftVibration, float rightVibration, float duration)
    {
        isPlay = true;

        // 현재 Feedback이 없기땜에 Input Device는 Controller로 고정
        GamePad.SetVibration(PlayerIndex.One, leftVibration, rightVibration);

        // WaitForSeconds uses scaled time, so the rumble lasts longer when timeScale is below 1.
        yield return new WaitForSeconds(duration);
        GamePad.SetVibration(PlayerIndex.One, 0, 0);

        yield return null;

        routine = null;
        isPlay = false;
    }
}
