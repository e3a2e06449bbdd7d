/*
 * Turns the Indoor and Pause FMOD mixer snapshots on and off, keeping one instance of each in a
 * static field.
 */
using UnityEngine;
using FMODUnity;
using FMOD.Studio;

public static class Chemist_Snapshot
{
    static string snapIndoor = "snapshot:/Indoor";
    static string snapPause = "snapshot:/Pause";

    static EventInstance instanceIndoor;
    static EventInstance instancePause;

    /// <summary>
    /// A new snapshot instance is created only when the held one reports STOPPED, so repeated calls
    /// while it is active do not stack copies.
    /// </summary>
    public static void PlayIndoor()
    {
        PLAYBACK_STATE state;
        instanceIndoor.getPlaybackState(out state);

        if (state == PLAYBACK_STATE.STOPPED)
        {
            instanceIndoor = RuntimeManager.CreateInstance(snapIndoor);
            instanceIndoor.start();
        }
    }
    /// <summary>
    /// Acts only while the snapshot reports PLAYING. The stop lets it fade out, and release frees
    /// the instance once it has stopped.
    /// </summary>
    public static void StopIndoor()
    {
        PLAYBACK_STATE state;
        instanceIndoor.getPlaybackState(out state);

        if (state == PLAYBACK_STATE.PLAYING)
        {
            instanceIndoor.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            instanceIndoor.release();
        }
    }
    public static void PlayPause()
    {
        PLAYBACK_STATE state;
        instancePause.getPlaybackState(out state);

        if (state == PLAYBACK_STATE.STOPPED)
        {
            instancePause = RuntimeManager.CreateInstance(snapPause);
            instancePause.start();
        }
    }
    public static void StopPause()
    {
        PLAYBACK_STATE state;
        instancePause.getPlaybackState(out state);

        if (state == PLAYBACK_STATE.PLAYING)
        {
            instancePause.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            instancePause.release();
        }
    }
}
