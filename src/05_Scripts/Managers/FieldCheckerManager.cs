using System.Collections.Generic;

using GlobalEnum;

public static class FieldCheckerManager
{
    static Dictionary<FieldID, DimensionDummy> fieldDimensionDict = new Dictionary<FieldID, DimensionDummy>();
    public static void INIT()
    {
        fieldDimensionDict = new Dictionary<FieldID, DimensionDummy>();
    }
    /// <summary>
    /// 필드ID마다 오토타일 영역을 잡아서 컨테이너에 저장한다
    /// </summary>
    public static void REGISTER(FieldID _fieldID, DimensionDummy _d)
    {
        if (!fieldDimensionDict.ContainsKey(_fieldID))
        {
            fieldDimensionDict.Add(_fieldID, _d);
        }
    }
}
