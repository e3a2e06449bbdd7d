// Stand-in for RotaryHeart's Serializable Dictionary (RotaryHeart.Lib.SerializableDictionary): a real
// Dictionary<TKey, TValue> whose entries Unity's serializer (here the engine stand-in's JsonUtility, which
// skips Dictionary's own fields) reads and writes as two lists kept in step through ISerializationCallbackReceiver.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RotaryHeart.Lib.SerializableDictionary
{
    [Serializable]
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
    {
        [SerializeField] List<TKey> keys = new List<TKey>();
        [SerializeField] List<TValue> values = new List<TValue>();

        /// <summary>Writes the entries into the key and value lists before they are serialized.</summary>
        public void OnBeforeSerialize()
        {
            keys = new List<TKey>(Count);
            values = new List<TValue>(Count);
            foreach (var pair in this)
            {
                keys.Add(pair.Key);
                values.Add(pair.Value);
            }
        }

        /// <summary>Rebuilds the entries from the key and value lists just read; a key without a value gets the default one.</summary>
        public void OnAfterDeserialize()
        {
            Clear();
            if (keys == null) return;
            for (int i = 0; i < keys.Count; i++)
            {
                if (keys[i] == null) continue;
                this[keys[i]] = values != null && i < values.Count ? values[i] : default;
            }
        }
    }
}
