// Stand-in for FMOD for Unity's RuntimeManager and RuntimeUtils (FMODUnity): makes event instances by path,
// attaches them to objects, plays one-shots, hands out the buses by path (one bus a path) and the studio
// system. Nothing is heard.
using System.Collections.Generic;
using FMOD;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        static readonly Dictionary<string, BusState> buses = new Dictionary<string, BusState>();
        static readonly FMOD.Studio.System studioSystem = new FMOD.Studio.System();

        public static FMOD.Studio.System StudioSystem => studioSystem;

        public static EventInstance CreateInstance(string path)
        {
            return new EventInstance(new EventInstanceState(path));
        }

        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform, Rigidbody2D rigidBody2D)
        {
            if (instance.state == null || !instance.state.valid) return;
            instance.state.attachedTo = transform;
            if (transform != null) instance.set3DAttributes(transform.gameObject.To3DAttributes());
        }

        public static void PlayOneShot(string path, Vector3 position)
        {
            var instance = CreateInstance(path);
            instance.set3DAttributes(new ATTRIBUTES_3D { position = position, forward = Vector3.forward, up = Vector3.up });
            instance.start();
            instance.release();
        }

        public static Bus GetBus(string path)
        {
            if (!buses.TryGetValue(path, out var bus)) buses[path] = bus = new BusState();
            return new Bus(bus);
        }
    }

    public static class RuntimeUtils
    {
        public static ATTRIBUTES_3D To3DAttributes(this GameObject go)
        {
            var t = go.transform;
            return new ATTRIBUTES_3D { position = t.position, forward = t.forward, up = t.up };
        }
    }
}
