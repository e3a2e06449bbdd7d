namespace GlobalEnum
{
    /// <summary>
    /// No member is 0, and these numbers differ from the trap entries in WeaponTypeEnum (101 to
    /// 105).
    /// </summary>
    public enum TrapID
    {
        /// <summary>
        /// 꼬임 달임 발크레테 농도 1.0
        /// </summary>
        Lure_Trap = 1,

        /// <summary>
        /// 속박 달임 발크레테 농도 1.0
        /// </summary>
        Restrain_Trap = 11,

        /// <summary>
        /// 사냥 달임 배저 꼬리쇠 농도 1.0
        /// </summary>
        Bear_Trap = 21,
 
        /// <summary>
        /// 폭발 달임 리스테리 농도 1.0
        /// </summary>
        Explosive_Trap = 28,

        /// <summary>
        /// 올가미 달임 리스테리 농도 1.0
        /// </summary>
        Snare_Trap = 35,
    }
}
