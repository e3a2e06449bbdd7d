/*
 * Maps each NPC id to its portrait data and applies that data to a UI Image: sprite, offset and
 * scale multiplied by the caller's scale, and size. INIT must run before SET_POTRAIT.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class PotraitDataManager
{
    private static Dictionary<NPCEnum.NpcID, NpcPotraitData> npcPotraitDict;

    public static void INIT()
    {
        npcPotraitDict = new Dictionary<NPCEnum.NpcID, NpcPotraitData>();

        List<NpcPotraitData> _pool = AssetsManager.Instance.npcPotraitPool;
        for (int i = 0; i < _pool.Count; i++)
        {
            NPCEnum.NpcID _npcID;
            // GetID is parsed as an NpcID first. If that fails, the serialized npcID is kept, and
            // the result is written back to the data.
            if (!System.Enum.TryParse(_pool[i].GetID, out _npcID))
                _npcID = _pool[i].npcID;

            _pool[i].npcID = _npcID;
            // When two portraits share an id, the first in the pool is kept.
            if (!npcPotraitDict.ContainsKey(_npcID))
                npcPotraitDict.Add(_npcID, _pool[i]);
        }
    }

    private static NpcPotraitData GetPotraitData(NPCEnum.NpcID _npcID)
    {
        NpcPotraitData _data;
        npcPotraitDict.TryGetValue(_npcID, out _data);
        return _data;
    }

    public static void SET_POTRAIT(Image _image, NPCEnum.NpcID _npcID, float _scale)
    {
        NpcPotraitData _data = GetPotraitData(_npcID);
        if (_data == null)
        {
            // An unknown NPC clears the sprite and leaves position, scale and size as they were.
            _image.sprite = null;
            return;
        }

        _image.sprite = _data.sprite;
        _image.transform.localPosition = new Vector3(_data.position.x * _scale, _data.position.y * _scale, _image.transform.localPosition.z);
        // A zero scale counts as 1, e.g. a zero scale with _scale 2 gives (2, 2, 1).
        Vector2 _potraitScale = _data.scale == Vector2.zero ? Vector2.one : _data.scale;
        _image.transform.localScale = new Vector3(_potraitScale.x * _scale, _potraitScale.y * _scale, 1f);

        RectTransform _rect = _image.rectTransform;
        // A zero dimension keeps the Image's current size.
        if (_rect != null && _data.dimension != Vector2.zero)
            _rect.sizeDelta = _data.dimension;
    }
}
