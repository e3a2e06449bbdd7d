using UnityEngine;


namespace InteractionEnum
{
    /// <summary>
    /// LEAVE is 3 here but 5 in NpcInteractionType.
    /// </summary>
    public enum DogInteractionType
    {
        PET = 0,
        FEED = 1,
        FIND_NPC = 2,
        LEAVE = 3,
    }
    /// <summary>
    /// Values are explicit and run from 0 to 22 without gaps. By the group comments, 1 to 12 are
    /// contact actions, 13 to 16 triggers and 17 to 22 option buttons.
    /// </summary>
    public enum InteractionID
    {
        NONE = 0,

        //플레이어 InContact
        /// <summary>
        /// V집, 인게임 진행
        /// </summary>
        SLEEP = 1,
        /// <summary>
        /// 테스트 완, 인게임 진행
        /// </summary>
        SIT = 2,
        TALK = 3,

        /// <summary>
        ///  V QA 검수 완, 인게임 진행
        /// </summary>
        SHOP = 4,    //Interaction-BUY
        /// <summary>
        /// V QA 검수 완, 인게임 진행
        /// </summary>
        OPEN = 5,    //Interaction-BUY
        CLOSE = 6,    //Interaction-SELL

        /// <summary>
        /// V 테스트 완, 인게임 진행
        /// </summary>
        OBJECT = 7,   //오브젝트!=>"푸는중..."

        CRAFT = 8,    //Interact-error?

        COOK = 9,
        FISHING = 10,   //낚시하는 킬로쿠마 상호작용
        SWITCH = 11,   //옵션 1개, 스위치 중에 추가
        CHEAT = 12,

        //플레이어 Trigger
        /// <summary>
        ///  V테스트 완, 인게임 진행
        /// </summary>
        COLLECT = 13,
        DECORATE = 14,
        ACTIVATE = 15,   //플레이어 트리거, 코드 개조
        CHECK = 16,

        //옵션 버튼
        PLAY = 17,
        REPAIR = 18,
        /// <summary>
        /// V집, 인게임 진행 중
        /// </summary>
        RESEARCH = 19,
        /// <summary>
        /// V테스트 완, 인게임 진행
        /// </summary>
        DOG = 20,
        TELEPORT = 21,
        /// <summary>
        /// V집, 인게임 진행
        /// </summary>
        REPORT = 22,
    }

    /// <summary>
    /// TALK is 0 here but 3 in InteractionID, so a cast between the two enums gives the wrong
    /// member.
    /// </summary>
    public enum NpcInteractionType
    {
        TALK = 0,
        GIFT = 1,
        QUEST = 2,

        /// <summary>
        /// 고백, 사귀는 이벤트(동의/거절)
        /// </summary>
        CONFESS = 3,
        /// <summary>
        /// 데이트 선택 텍스트(하트 획득/감소 이벤트)
        /// </summary>
        DATE = 4,
        /// <summary>
        /// 파토기능
        /// </summary>
        LEAVE = 5,
    }
}
