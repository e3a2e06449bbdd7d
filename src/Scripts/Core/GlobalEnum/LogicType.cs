using UnityEngine;

namespace GlobalEnum
{
    //로직 타입
    public enum LogicType
    {
        /// <summary>
        /// Only NORMAL is explicit, and the rest take 1 to 4 by position.
        /// </summary>
        NORMAL = 0,
        FORCE, //강제, 팔마 벨트에서 강제 점프 구현시 정의
        NEXT,  //다음으로 이동시 정의
        SPECIAL, //특수하게 구현시 정의
        DIED, // 죽으면 정의, 일관되게 적용하고 싶다.
    }
}
