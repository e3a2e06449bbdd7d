using UnityEngine;

namespace GlobalEnum
{ 
    /// <summary>
    /// Implicit values: WAKE_UP is 0 and the default, BEFORE_SLEEP is 1.
    /// </summary>
    public enum PlayerTriggerCondition
    {
        /// <summary> 마을 시용자 최초 진입 이벤트 </summary>
        WAKE_UP,

        /// <summary> 첫날 밤 MC의 이상한 HP 출력 연출 (밤 9시 30분) </summary>
        BEFORE_SLEEP,
    }
}
