namespace TutorialEnum
{
    /// <summary>
    /// Values are implicit. The block comments only group members and do not affect numbering.
    /// DATING is 42.
    /// </summary>
    public enum TutorialID
    {
        /// <summary>
        /// 0, the default of an unset field.
        /// </summary>
        NONE,
        /*BASIC*/
        NAVIGATION, //Intro, moving around
        QUEST, //Intro, check quest and board
        FORAGING, //Intro, forage a plant. Telltale cries
        /*CLINIC*/
        QUEST_BOARD,
        CLINIC,
        DIAGNOSE,
        RESEARCH,
        /*DOG*/
        DOG_INTRO, //First time met with Mika
        DOG_TRACKING,
        DOG_DIGGING,
        /*HOUSE*/
        DECORATIONS,
        FURNITURE,
        COOKING,
        /*GIFTING*/
        TRUST,
        GIFT,
        BULLETIN_BOARD,
        /*POTION_MAKING*/
        CAULDRON,
        BREWING,
        /*HEALTH_SICK*/
        PATIENT_HEALTH,
        TREATMENT_FAILURE, //Energy loss, unfinished treatment
        HEALTH_SYSTEM, //Explain health system
        STAMINA_SYSTEM, //Explain stamina system
        PASSED_OUT, //Clinic bed rest to proceed

        /*FIRST_TIME_VARIATION*/
        DIAGNOSE_MINIGAME, //Plenty of QTE changs, all variations are tutorial
        DIAGNOSE_RHYTHM, //QTE: RHYTHM
        DIAGNOSE_MEMORY, //QTE: MEMORY
        DIAGNOSE_DODGE, //QTE: DODGE
        RESEARCH_MINIGAME, //Match 3 minigame, except symbols randomize
        /*OTHER MINIGAME*/
        FISHING_MINI, //Beat the rhythm to catch a fish

        /*UPGRADE_SHOP*/ //Explain sometimes your tools need repair, but some areas will become inaccessible when tools taken to shop, may need extra item
        TOOLS_UPGRADE,

        /*ARMOR_SHOP*/ //Explain some dangerous area require another form of defense
        SHIELD,
        ARMOR,

        /*NEW_ABILITY*/ //Player gains a new "badge" for some new general work. Explain new area opening up
        APPROVAL_BADGE,

        /*WORKING PART TIME*/
        PART_TIME,
        PART_TIME_POLICE,
        PART_TIME_CHURCH,
        PART_TIME_POST,
        POST_DROP,

        /*MAP_FAST_TRAVEL*/
        FAST_TRAVEL, //Using post service to send home some food to unlock new travel locations

        /*REMOTE_AREA*/
        AREA_UNLOCK, //Remote area will open a hand and paw print dig at first

        /*DIGGING*/
        COMMUNITY_GROWTH, //Digging at certain location for item can improve affinity of town visually and cause story progress
        /// <summary>
        /// Append new tutorials here. Inserting one earlier renumbers every later ID in stored
        /// data.
        /// </summary>
        DATING,
    }

    /// <summary>
    /// An unset field reads as NONE.
    /// </summary>
    public enum TutorialState
    { 
        NONE,
        ACTIVE,
        PLAYED,
    }
}
