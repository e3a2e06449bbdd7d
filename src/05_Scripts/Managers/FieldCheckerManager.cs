using System.Collections.Generic;
using UnityEngine;

using GlobalEnum;

public static class FieldCheckerManager
{
    static Dictionary<FieldID, DimensionDummy> fieldDimensionDict = new Dictionary<FieldID, DimensionDummy>();
    public static void INIT()
    {
        // Discards every area registered before this call.
        fieldDimensionDict = new Dictionary<FieldID, DimensionDummy>();
    }
    /// <summary>
    /// 필드ID마다 오토타일 영역을 잡아서 컨테이너에 저장한다
    /// </summary>
    public static void REGISTER(FieldID _fieldID, DimensionDummy _d)
    {
        // The first area registered for a field ID wins; later ones are ignored.
        if (!fieldDimensionDict.ContainsKey(_fieldID))
        {
            fieldDimensionDict.Add(_fieldID, _d);
        }
    }

    /// <summary>
    /// true when the position is outside the area registered for the field ID (false for a field with no area)
    /// </summary>
    public static bool IS_OUTSIDE(FieldID _fieldID, Vector3 _position)
    {
        DimensionDummy _d;
        if (!fieldDimensionDict.TryGetValue(_fieldID, out _d))
        {
            return false;
        }

        // x,y is the area centre and w,h its full size; with x=0, w=10 any x from -5 to 5 is
        // inside, edges included.
        return _position.x < _d.x - _d.w / 2f || _position.x > _d.x + _d.w / 2f ||
               _position.y < _d.y - _d.h / 2f || _position.y > _d.y + _d.h / 2f;
    }
}
