/*
 * Holds one SpriteDataAnimator reference per human-style animation for a single body part, filled
 * in the inspector. GetData maps a TypeAnimation value to the matching reference.
 * SpriteDataCollections keeps six of these lists, one per part, so a caller that picks a part list
 * and calls GetData with an animation gets that part's data for it. GetData is a fixed switch in
 * which each case returns its field directly. A value that is not listed, or a field left empty,
 * comes back as null.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

namespace CharacterChemist
{
    /// <summary>
    /// Adds a Create menu entry under Character Creator that makes a new list asset with the
    /// default name shown here.
    /// </summary>
    [CreateAssetMenu(fileName = "SpriteDataList -", menuName = "Character Creator/Sprite Data List")]
    public class SpriteDataAnimatorList : ScriptableObject
    {
        /// <summary>
        /// Puts a heading above the field list in the inspector; it changes only how the fields are
        /// displayed.
        /// </summary>
        [Header("Sprites Data Animation")]
        public SpriteDataAnimator partData_Atk1A;
        public SpriteDataAnimator partData_Atk2A;
        public SpriteDataAnimator partData_Atk3A;
        /// <summary>
        /// The B variants map one to one from Atk1B, Atk2B and Atk3B.
        /// </summary>
        public SpriteDataAnimator partData_Atk1B;
        public SpriteDataAnimator partData_Atk2B;
        public SpriteDataAnimator partData_Atk3B;
        /// <summary>
        /// Action1 to Action15 answer the upper-case ACTION1 to ACTION15 enum values; adding an
        /// Action16 needs a new field here and a new case in GetData, and likewise in
        /// SpriteDataSettings.GetSetting, or that lookup returns null.
        /// </summary>
        public SpriteDataAnimator partData_Action1;
        public SpriteDataAnimator partData_Action2;
        public SpriteDataAnimator partData_Action3;
        public SpriteDataAnimator partData_Action4;
        public SpriteDataAnimator partData_Action5;
        public SpriteDataAnimator partData_Action6;
        public SpriteDataAnimator partData_Action7;
        public SpriteDataAnimator partData_Action8;
        public SpriteDataAnimator partData_Action9;
        public SpriteDataAnimator partData_Action10;
        public SpriteDataAnimator partData_Action11;
        public SpriteDataAnimator partData_Action12;
        public SpriteDataAnimator partData_Action13;
        public SpriteDataAnimator partData_Action14;
        public SpriteDataAnimator partData_Action15;
        /// <summary>
        /// Bath answers the upper-case BATH enum value.
        /// </summary>
        public SpriteDataAnimator partData_Bath;
        /// <summary>
        /// Charge1 to Charge3 map one to one to their enum values.
        /// </summary>
        public SpriteDataAnimator partData_Charge1;
        public SpriteDataAnimator partData_Charge2;
        public SpriteDataAnimator partData_Charge3;
        public SpriteDataAnimator partData_Climb;
        public SpriteDataAnimator partData_ClimbEnd;
        public SpriteDataAnimator partData_ClimbIdle;
        public SpriteDataAnimator partData_Dash;
        public SpriteDataAnimator partData_Eat;
        /// <summary>
        /// The diagnose group has a start, idle, body, hand, head, leg, sleep and end entry, each
        /// with its own enum case.
        /// </summary>
        public SpriteDataAnimator partData_Diagnose;
        public SpriteDataAnimator partData_DiagnoseBody;
        public SpriteDataAnimator partData_DiagnoseEnd;
        public SpriteDataAnimator partData_DiagnoseHand;
        public SpriteDataAnimator partData_DiagnoseHead;
        public SpriteDataAnimator partData_DiagnoseIdle;
        public SpriteDataAnimator partData_DiagnoseLeg;
        public SpriteDataAnimator partData_DiagnoseSleep;
        public SpriteDataAnimator partData_DiagnoseStart;
        public SpriteDataAnimator partData_Fainted;
        /// <summary>
        /// The fishing steps FishIdle, FishGet, FishGrab, FishStruggle and FishThrow each have
        /// their own case.
        /// </summary>
        public SpriteDataAnimator partData_FishIdle;
        public SpriteDataAnimator partData_FishGet;
        public SpriteDataAnimator partData_FishGrab;
        public SpriteDataAnimator partData_FishStruggle;
        public SpriteDataAnimator partData_FishThrow;
        public SpriteDataAnimator partData_Gather;
        public SpriteDataAnimator partData_Grooming;
        public SpriteDataAnimator partData_Happy;
        public SpriteDataAnimator partData_Hit;
        public SpriteDataAnimator partData_HugIdle;
        public SpriteDataAnimator partData_HugStart;
        public SpriteDataAnimator partData_Idle;
        /// <summary>
        /// Reached through TypeAnimation.IdleHorseride, whose name has no underscore, unlike this
        /// field.
        /// </summary>
        public SpriteDataAnimator partData_Idle_Horseride;
        public SpriteDataAnimator partData_Kiss;
        public SpriteDataAnimator partData_Place;
        public SpriteDataAnimator partData_Run;
        public SpriteDataAnimator partData_RunHorseride;
        public SpriteDataAnimator partData_RunStop;
        public SpriteDataAnimator partData_Sad;
        /// <summary>
        /// The skills are declared after Sad, but GetData matches by case rather than by position,
        /// so field order only sets the order shown in the inspector.
        /// </summary>
        public SpriteDataAnimator partData_Skill1;
        public SpriteDataAnimator partData_Skill2;
        public SpriteDataAnimator partData_Skill3;
        public SpriteDataAnimator partData_Sit;
        public SpriteDataAnimator partData_SleepIdle;
        public SpriteDataAnimator partData_SleepOpen;
        public SpriteDataAnimator partData_SleepSick;
        public SpriteDataAnimator partData_Sleepy;
        public SpriteDataAnimator partData_Spin;
        public SpriteDataAnimator partData_Talk;
        public SpriteDataAnimator partData_Walk;
        public SpriteDataAnimator partData_Whistle;
        /// <summary>
        /// Serialized flag kept with the asset; GetData does not read it, so it has no effect on
        /// which data is returned.
        /// </summary>
        public bool isNPC;

        /// <summary>
        /// Unity does not serialize Dictionary fields, so this map is not saved with the asset and
        /// is null after loading unless runtime code assigns it; GetData does not use it.
        /// </summary>
        public Dictionary<TypeAnimation, SpriteDataAnimator> characterDataAnimator;
        
        /// <summary>
        /// Returns the field whose name matches selectedAnimation; for example, Walk returns
        /// partData_Walk and Atk2 returns partData_Atk2A. The result is null both when the value
        /// has no case here, such as the Dogie_ values served by SpriteDataAnimatorListDoggy, and
        /// when the matching field was never assigned, so the result alone cannot tell those two
        /// cases apart.
        /// </summary>
        public SpriteDataAnimator GetData(TypeAnimation selectedAnimation)
        {
            switch (selectedAnimation)
            {
                case TypeAnimation.Atk1:
                    return partData_Atk1A;
                case TypeAnimation.Atk2:
                    return partData_Atk2A;
                case TypeAnimation.Atk3:
                    return partData_Atk3A;
                case TypeAnimation.Atk1B:
                    return partData_Atk1B;
                case TypeAnimation.Atk2B:
                    return partData_Atk2B;
                case TypeAnimation.Atk3B:
                    return partData_Atk3B;
                case TypeAnimation.ACTION1:
                    return partData_Action1;
                case TypeAnimation.ACTION2:
                    return partData_Action2;
                case TypeAnimation.ACTION3:
                    return partData_Action3;
                case TypeAnimation.ACTION4:
                    return partData_Action4;
                case TypeAnimation.ACTION5:
                    return partData_Action5;
                case TypeAnimation.ACTION6:
                    return partData_Action6;
                case TypeAnimation.ACTION7:
                    return partData_Action7;
                case TypeAnimation.ACTION8:
                    return partData_Action8;
                case TypeAnimation.ACTION9:
                    return partData_Action9;
                case TypeAnimation.ACTION10:
                    return partData_Action10;
                case TypeAnimation.ACTION11:
                    return partData_Action11;
                case TypeAnimation.ACTION12:
                    return partData_Action12;
                case TypeAnimation.ACTION13:
                    return partData_Action13;
                case TypeAnimation.ACTION14:
                    return partData_Action14;
                case TypeAnimation.ACTION15:
                    return partData_Action15;
                case TypeAnimation.BATH:
                    return partData_Bath;
                case TypeAnimation.Charge1:
                    return partData_Charge1;
                case TypeAnimation.Charge2:
                    return partData_Charge2;
                case TypeAnimation.Charge3:
                    return partData_Charge3;
                case TypeAnimation.Dash:
                    return partData_Dash;
                case TypeAnimation.Eat:
                    return partData_Eat;
                case TypeAnimation.Diagnose:
                    return partData_Diagnose;
                case TypeAnimation.DiagnoseBody:
                    return partData_DiagnoseBody;
                case TypeAnimation.DiagnoseEnd:
                    return partData_DiagnoseEnd;
                case TypeAnimation.DiagnoseHand:
                    return partData_DiagnoseHand;
                case TypeAnimation.DiagnoseHead:
                    return partData_DiagnoseHead;
                case TypeAnimation.DiagnoseIdle:
                    return partData_DiagnoseIdle;
                case TypeAnimation.DiagnoseLeg:
                    return partData_DiagnoseLeg;
                case TypeAnimation.DiagnoseSleep:
                    return partData_DiagnoseSleep;
                case TypeAnimation.DiagnoseStart:
                    return partData_DiagnoseStart;
                case TypeAnimation.Fainted:
                    return partData_Fainted;
                case TypeAnimation.FishIdle:
                    return partData_FishIdle;
                case TypeAnimation.FishGet:
                    return partData_FishGet;
                case TypeAnimation.FishGrab:
                    return partData_FishGrab;
                case TypeAnimation.FishStruggle:
                    return partData_FishStruggle;
                case TypeAnimation.FishThrow:
                    return partData_FishThrow;
                case TypeAnimation.Gather:
                    return partData_Gather;
                case TypeAnimation.Grooming:
                    return partData_Grooming;
                case TypeAnimation.Happy:
                    return partData_Happy;
                case TypeAnimation.Hit:
                    return partData_Hit;
                case TypeAnimation.HugIdle:
                    return partData_HugIdle;
                case TypeAnimation.HugStart:
                    return partData_HugStart;
                case TypeAnimation.Idle:
                    return partData_Idle;
                case TypeAnimation.IdleHorseride:
                    return partData_Idle_Horseride;
                case TypeAnimation.Kiss:
                    return partData_Kiss;
                case TypeAnimation.Place:
                    return partData_Place;
                case TypeAnimation.Run:
                    return partData_Run;
                case TypeAnimation.RunHorseride:
                    return partData_RunHorseride;
                case TypeAnimation.RunStop:
                    return partData_RunStop;
                case TypeAnimation.Sad:
                    return partData_Sad;
                case TypeAnimation.Skill1:
                    return partData_Skill1;
                case TypeAnimation.Skill2:
                    return partData_Skill2;
                case TypeAnimation.Skill3:
                    return partData_Skill3;
                case TypeAnimation.Sit:
                    return partData_Sit;
                case TypeAnimation.SleepIdle:
                    return partData_SleepIdle;
                case TypeAnimation.SleepOpen:
                    return partData_SleepOpen;
                case TypeAnimation.SleepSick:
                    return partData_SleepSick;
                case TypeAnimation.Sleepy:
                    return partData_Sleepy;
                case TypeAnimation.Spin:
                    return partData_Spin;
                case TypeAnimation.Talk:
                    return partData_Talk;
                case TypeAnimation.Walk:
                    return partData_Walk;
                case TypeAnimation.Whistle:
                    return partData_Whistle;
                // Every enum value without a case lands here, so a new TypeAnimation member
                // returns null until a case is added for it.
                default:
                    return null;
            }
        }
    }
}
