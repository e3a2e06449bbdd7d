using UnityEngine;

namespace GlobalEnum
{
    /// <summary>
    /// 유저가 볼 수 없는 마커
    /// </summary>
    public enum MarkID
    {
        /// <summary>
        /// Effect marks start at 100, and other marks stay below it.
        /// </summary>
        NONE = 0,
        Mark_Nut_Mole = 1,

        //이펙트
        Mark_Explosion1 = 100,
    }

}
