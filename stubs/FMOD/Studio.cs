// Stand-in for FMOD Studio's runtime handles (FMOD.Studio: EventInstance, Bus, System, PLAYBACK_STATE,
// STOP_MODE; FMOD.ATTRIBUTES_3D). An event instance keeps its playback state, parameters, volume and 3D
// position; buses keep their volume; the studio system keeps its global parameters. Nothing is heard, so a
// started event plays until it is stopped. Handles are values: copies share one instance, and a default
// handle, or one released and stopped, is invalid (it reads as stopped and ignores calls).
using System.Collections.Generic;
using UnityEngine;

namespace FMOD
{
    public struct ATTRIBUTES_3D
    {
        public Vector3 position;
        public Vector3 forward;
        public Vector3 up;
    }
}

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING,
        STOPPED
    }

    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    internal sealed class EventInstanceState
    {
        internal readonly string path;
        internal bool playing, released, valid = true;
        internal float volume = 1f;
        internal ATTRIBUTES_3D attributes;
        internal Transform attachedTo;
        internal readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        internal EventInstanceState(string path) { this.path = path; }
    }

    public struct EventInstance
    {
        internal EventInstanceState state;

        internal EventInstance(EventInstanceState state) { this.state = state; }

        EventInstanceState Live => state != null && state.valid ? state : null;

        public void start()
        {
            if (Live is EventInstanceState s) s.playing = true;
        }

        public void stop(STOP_MODE mode)
        {
            if (!(Live is EventInstanceState s)) return;
            s.playing = false;
            if (s.released) s.valid = false;
        }

        /// <summary>Frees the instance once it has stopped (at once if it is not playing).</summary>
        public void release()
        {
            if (!(Live is EventInstanceState s)) return;
            s.released = true;
            if (!s.playing) s.valid = false;
        }

        /// <summary>Lets the event go past its sustain point; an event that is only kept as state has none.</summary>
        public void triggerCue()
        {
        }

        public void getPlaybackState(out PLAYBACK_STATE state)
        {
            state = Live is EventInstanceState s && s.playing ? PLAYBACK_STATE.PLAYING : PLAYBACK_STATE.STOPPED;
        }

        public void setParameterByName(string name, float value)
        {
            if (Live is EventInstanceState s) s.parameters[name] = value;
        }

        public void getVolume(out float volume)
        {
            volume = Live is EventInstanceState s ? s.volume : 0f;
        }

        public void setVolume(float volume)
        {
            if (Live is EventInstanceState s) s.volume = volume;
        }

        public void set3DAttributes(ATTRIBUTES_3D attributes)
        {
            if (Live is EventInstanceState s) s.attributes = attributes;
        }
    }

    internal sealed class BusState
    {
        internal float volume = 1f;
    }

    public struct Bus
    {
        internal BusState state;

        internal Bus(BusState state) { this.state = state; }

        public void setVolume(float volume)
        {
            if (state != null) state.volume = volume;
        }

        public void getVolume(out float volume)
        {
            volume = state != null ? state.volume : 0f;
        }
    }

    public sealed class System
    {
        internal readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void setParameterByName(string name, float value)
        {
            parameters[name] = value;
        }
    }
}
