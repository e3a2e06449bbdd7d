using UnityEngine;

namespace GlobalEnum
{ 
    /// <summary>
    /// No explicit values: DIALOG is 0 and the default, RAYCAST_CHECK is 1.
    /// </summary>
    public enum NpcTriggerCondition
    {
        /// <summary>
        /// 시스템 대화. 약속, 퀘스트 안내 등의 인물 연출이 없는 대화
        /// </summary>
        DIALOG,
    
        /// <summary>
        /// 레이캐스트 체크. 플레이어의 시선 추적으로 진입 인식 
        /// </summary>
        RAYCAST_CHECK,
    }
}
