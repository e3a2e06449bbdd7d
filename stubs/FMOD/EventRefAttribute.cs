// Stand-in for FMOD for Unity's [EventRef] (FMODUnity.EventRefAttribute): marks a field as naming an FMOD
// event in the inspector.
using System;

namespace FMODUnity
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EventRefAttribute : Attribute
    {
    }
}
