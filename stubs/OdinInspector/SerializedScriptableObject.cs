// Stand-in for Odin Inspector's SerializedScriptableObject (Sirenix.OdinInspector): a ScriptableObject that
// src/ derives its data assets from; it keeps its fields as the engine stand-in's ScriptableObject does.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public class SerializedScriptableObject : ScriptableObject
    {
    }
}
