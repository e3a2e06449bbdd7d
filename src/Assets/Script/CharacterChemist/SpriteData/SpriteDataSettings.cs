/*
 * Holds per-animation playback settings for a character: one SpriteDataSettingsDetail per human
 * animation, edited inline in the inspector, and GetSetting picks the one for a TypeAnimation
 * value. SpriteDataCollections pairs one of these assets with its part lists, so one enum value
 * looks up both the sprite data, through SpriteDataAnimatorList.GetData, and these settings. Each
 * detail stores a frame count, a looping flag, three disable flags, timing values, an optional
 * SpriteLayeringCustom and a collider reference. Values without a case, such as the Dogie_
 * animations, get null.
 */
using UnityEngine;
using GlobalEnum;

namespace CharacterChemist
{
    /// <summary>
    /// Menu entry under Character Creator for making a new settings asset.
    /// </summary>
    [CreateAssetMenu(fileName = "Sprite Data Settings", menuName = "Character Creator/Sprite Data Setting")]
    public class SpriteDataSettings : ScriptableObject
    {
        /// <summary>
        /// The attack settings have no A suffix: Atk1 returns SettingAnimation_Atk1 here, while the
        /// part lists return partData_Atk1A for the same value.
        /// </summary>
        public SpriteDataSettingsDetail SettingAnimation_Atk1;
        public SpriteDataSettingsDetail SettingAnimation_Atk2;
        public SpriteDataSettingsDetail SettingAnimation_Atk3;
        public SpriteDataSettingsDetail SettingAnimation_Atk1B;
        public SpriteDataSettingsDetail SettingAnimation_Atk2B;
        public SpriteDataSettingsDetail SettingAnimation_Atk3B;
        /// <summary>
        /// Action1 to Action15 answer ACTION1 to ACTION15. Each slot is an inline
        /// SpriteDataSettingsDetail, and Unity serializes such classes in place rather than as
        /// references, so a loaded asset holds an instance in every slot, with zero and false
        /// defaults until edited.
        /// </summary>
        public SpriteDataSettingsDetail SettingAnimation_Action1;
        public SpriteDataSettingsDetail SettingAnimation_Action2;
        public SpriteDataSettingsDetail SettingAnimation_Action3;
        public SpriteDataSettingsDetail SettingAnimation_Action4;
        public SpriteDataSettingsDetail SettingAnimation_Action5;
        public SpriteDataSettingsDetail SettingAnimation_Action6;
        public SpriteDataSettingsDetail SettingAnimation_Action7;
        public SpriteDataSettingsDetail SettingAnimation_Action8;
        public SpriteDataSettingsDetail SettingAnimation_Action9;
        public SpriteDataSettingsDetail SettingAnimation_Action10;
        public SpriteDataSettingsDetail SettingAnimation_Action11;
        public SpriteDataSettingsDetail SettingAnimation_Action12;
        public SpriteDataSettingsDetail SettingAnimation_Action13;
        public SpriteDataSettingsDetail SettingAnimation_Action14;
        public SpriteDataSettingsDetail SettingAnimation_Action15;
        /// <summary>
        /// Bath answers the upper-case BATH value.
        /// </summary>
        public SpriteDataSettingsDetail SettingAnimation_Bath;
        public SpriteDataSettingsDetail SettingAnimation_Charge1;
        public SpriteDataSettingsDetail SettingAnimation_Charge2;
        public SpriteDataSettingsDetail SettingAnimation_Charge3;
        public SpriteDataSettingsDetail SettingAnimation_Dash;
        public SpriteDataSettingsDetail SettingAnimation_Eat;
        /// <summary>
        /// The diagnose settings cover start, idle, body, hand, head, leg, sleep and end, matching
        /// the diagnose fields of the part lists one for one.
        /// </summary>
        public SpriteDataSettingsDetail SettingAnimation_Diagnose;
        public SpriteDataSettingsDetail SettingAnimation_DiagnoseBody;
        public SpriteDataSettingsDetail SettingAnimation_DiagnoseEnd;
        public SpriteDataSettingsDetail SettingAnimation_DiagnoseHand;
        public SpriteDataSettingsDetail SettingAnimation_DiagnoseHead;
        public SpriteDataSettingsDetail SettingAnimation_DiagnoseIdle;
        public SpriteDataSettingsDetail SettingAnimation_DiagnoseLeg;
        public SpriteDataSettingsDetail SettingAnimation_DiagnoseSleep;
        public SpriteDataSettingsDetail SettingAnimation_DiagnoseStart;
        public SpriteDataSettingsDetail SettingAnimation_Fainted;
        /// <summary>
        /// Each fishing step has its own setting, so the steps can differ in frame count, looping
        /// and timing.
        /// </summary>
        public SpriteDataSettingsDetail SettingAnimation_FishIdle;
        public SpriteDataSettingsDetail SettingAnimation_FishGet;
        public SpriteDataSettingsDetail SettingAnimation_FishGrab;
        public SpriteDataSettingsDetail SettingAnimation_FishStruggle;
        public SpriteDataSettingsDetail SettingAnimation_FishThrow;
        public SpriteDataSettingsDetail SettingAnimation_Gather;
        public SpriteDataSettingsDetail SettingAnimation_Grooming;
        public SpriteDataSettingsDetail SettingAnimation_Happy;
        public SpriteDataSettingsDetail SettingAnimation_Hit;
        public SpriteDataSettingsDetail SettingAnimation_HugIdle;
        public SpriteDataSettingsDetail SettingAnimation_HugStart;
        public SpriteDataSettingsDetail SettingAnimation_Idle;
        /// <summary>
        /// Reached through TypeAnimation.IdleHorseride; the field name has an underscore that the
        /// enum value lacks.
        /// </summary>
        public SpriteDataSettingsDetail SettingAnimation_Idle_Horseride;
        public SpriteDataSettingsDetail SettingAnimation_Kiss;
        public SpriteDataSettingsDetail SettingAnimation_Place;
        public SpriteDataSettingsDetail SettingAnimation_Run;
        public SpriteDataSettingsDetail SettingAnimation_RunHorseride;
        public SpriteDataSettingsDetail SettingAnimation_RunStop;
        public SpriteDataSettingsDetail SettingAnimation_Sad;
        public SpriteDataSettingsDetail SettingAnimation_Sit;
        public SpriteDataSettingsDetail SettingAnimation_SleepIdle;
        public SpriteDataSettingsDetail SettingAnimation_SleepOpen;
        public SpriteDataSettingsDetail SettingAnimation_SleepSick;
        public SpriteDataSettingsDetail SettingAnimation_Sleepy;
        /// <summary>
        /// The skills sit after the sleep settings here but before Sit in the part lists; lookups
        /// go by case, so this order matters only in the inspector.
        /// </summary>
        public SpriteDataSettingsDetail SettingAnimation_Skill1;
        public SpriteDataSettingsDetail SettingAnimation_Skill2;
        public SpriteDataSettingsDetail SettingAnimation_Skill3;
        public SpriteDataSettingsDetail SettingAnimation_Spin;
        public SpriteDataSettingsDetail SettingAnimation_Talk;
        public SpriteDataSettingsDetail SettingAnimation_Walk;
        public SpriteDataSettingsDetail SettingAnimation_Whistle;

        /// <summary>
        /// Serialized flag stored with the asset; GetSetting does not read it.
        /// </summary>
        public bool isNPC;

        /// <summary>
        /// Returns the detail stored in the slot named after selectedAnimation; for example, Run
        /// gives SettingAnimation_Run. The slot decides the result, not the detail's own
        /// typeAnimation field, so a detail whose typeAnimation was set to Walk but sits in the Run
        /// slot is still returned for Run.
        /// </summary>
        public SpriteDataSettingsDetail GetSetting(TypeAnimation selectedAnimation)
        {
            // Starts as null so that any value the switch does not list, such as Dogie_Bark,
            // passes through without a default branch and returns null.
            SpriteDataSettingsDetail result = null;
            // Each case copies one field into result and breaks. Adding an animation means a field
            // above plus a case here, and the same in the part list's GetData; otherwise one of
            // the two lookups returns null while the other does not.
            switch (selectedAnimation)
            {
                case TypeAnimation.Atk1:
                    result = SettingAnimation_Atk1;
                    break;
                case TypeAnimation.Atk2:
                    result = SettingAnimation_Atk2;
                    break;
                case TypeAnimation.Atk3:
                    result = SettingAnimation_Atk3;
                    break;
                case TypeAnimation.Atk1B:
                    result = SettingAnimation_Atk1B;
                    break;
                case TypeAnimation.Atk2B:
                    result = SettingAnimation_Atk2B;
                    break;
                case TypeAnimation.Atk3B:
                    result = SettingAnimation_Atk3B;
                    break;
                // The ACTION cases use upper-case enum names but mixed-case field names.
                case TypeAnimation.ACTION1:
                    result = SettingAnimation_Action1;
                    break;
                case TypeAnimation.ACTION2:
                    result = SettingAnimation_Action2;
                    break;
                case TypeAnimation.ACTION3:
                    result = SettingAnimation_Action3;
                    break;
                case TypeAnimation.ACTION4:
                    result = SettingAnimation_Action4;
                    break;
                case TypeAnimation.ACTION5:
                    result = SettingAnimation_Action5;
                    break;
                case TypeAnimation.ACTION6:
                    result = SettingAnimation_Action6;
                    break;
                case TypeAnimation.ACTION7:
                    result = SettingAnimation_Action7;
                    break;
                case TypeAnimation.ACTION8:
                    result = SettingAnimation_Action8;
                    break;
                case TypeAnimation.ACTION9:
                    result = SettingAnimation_Action9;
                    break;
                case TypeAnimation.ACTION10:
                    result = SettingAnimation_Action10;
                    break;
                case TypeAnimation.ACTION11:
                    result = SettingAnimation_Action11;
                    break;
                case TypeAnimation.ACTION12:
                    result = SettingAnimation_Action12;
                    break;
                case TypeAnimation.ACTION13:
                    result = SettingAnimation_Action13;
                    break;
                case TypeAnimation.ACTION14:
                    result = SettingAnimation_Action14;
                    break;
                case TypeAnimation.ACTION15:
                    result = SettingAnimation_Action15;
                    break;
                case TypeAnimation.BATH:
                    result = SettingAnimation_Bath;
                    break;
                case TypeAnimation.Charge1:
                    result = SettingAnimation_Charge1;
                    break;
                case TypeAnimation.Charge2:
                    result = SettingAnimation_Charge2;
                    break;
                case TypeAnimation.Charge3:
                    result = SettingAnimation_Charge3;
                    break;
                case TypeAnimation.Dash:
                    result = SettingAnimation_Dash;
                    break;
                case TypeAnimation.Eat:
                    result = SettingAnimation_Eat;
                    break;
                case TypeAnimation.Diagnose:
                    result = SettingAnimation_Diagnose;
                    break;
                case TypeAnimation.DiagnoseBody:
                    result = SettingAnimation_DiagnoseBody;
                    break;
                case TypeAnimation.DiagnoseEnd:
                    result = SettingAnimation_DiagnoseEnd;
                    break;
                case TypeAnimation.DiagnoseHand:
                    result = SettingAnimation_DiagnoseHand;
                    break;
                case TypeAnimation.DiagnoseHead:
                    result = SettingAnimation_DiagnoseHead;
                    break;
                case TypeAnimation.DiagnoseIdle:
                    result = SettingAnimation_DiagnoseIdle;
                    break;
                case TypeAnimation.DiagnoseLeg:
                    result = SettingAnimation_DiagnoseLeg;
                    break;
                case TypeAnimation.DiagnoseSleep:
                    result = SettingAnimation_DiagnoseSleep;
                    break;
                case TypeAnimation.DiagnoseStart:
                    result = SettingAnimation_DiagnoseStart;
                    break;
                case TypeAnimation.Fainted:
                    result = SettingAnimation_Fainted;
                    break;
                case TypeAnimation.FishIdle:
                    result = SettingAnimation_FishIdle;
                    break;
                case TypeAnimation.FishGet:
                    result = SettingAnimation_FishGet;
                    break;
                case TypeAnimation.FishGrab:
                    result = SettingAnimation_FishGrab;
                    break;
                case TypeAnimation.FishStruggle:
                    result = SettingAnimation_FishStruggle;
                    break;
                case TypeAnimation.FishThrow:
                    result = SettingAnimation_FishThrow;
                    break;
                case TypeAnimation.Gather:
                    result = SettingAnimation_Gather;
                    break;
                case TypeAnimation.Grooming:
                    result = SettingAnimation_Grooming;
                    break;
                case TypeAnimation.Happy:
                    result = SettingAnimation_Happy;
                    break;
                case TypeAnimation.Hit:
                    result = SettingAnimation_Hit;
                    break;
                case TypeAnimation.HugIdle:
                    result = SettingAnimation_HugIdle;
                    break;
                case TypeAnimation.HugStart:
                    result = SettingAnimation_HugStart;
                    break;
                case TypeAnimation.Idle:
                    result = SettingAnimation_Idle;
                    break;
                case TypeAnimation.IdleHorseride:
                    result = SettingAnimation_Idle_Horseride;
                    break;
                case TypeAnimation.Kiss:
                    result = SettingAnimation_Kiss;
                    break;
                case TypeAnimation.Place:
                    result = SettingAnimation_Place;
                    break;
                case TypeAnimation.Run:
                    result = SettingAnimation_Run;
                    break;
                case TypeAnimation.RunHorseride:
                    result = SettingAnimation_RunHorseride;
                    break;
                case TypeAnimation.RunStop:
                    result = SettingAnimation_RunStop;
                    break;
                case TypeAnimation.Sad:
                    result = SettingAnimation_Sad;
                    break;
                case TypeAnimation.Sit:
                    result = SettingAnimation_Sit;
                    break;
                case TypeAnimation.SleepIdle:
                    result = SettingAnimation_SleepIdle;
                    break;
                case TypeAnimation.SleepOpen:
                    result = SettingAnimation_SleepOpen;
                    break;
                case TypeAnimation.SleepSick:
                    result = SettingAnimation_SleepSick;
                    break;
                case TypeAnimation.Sleepy:
                    result = SettingAnimation_Sleepy;
                    break;
                case TypeAnimation.Skill1:
                    result = SettingAnimation_Skill1;
                    break;
                case TypeAnimation.Skill2:
                    result = SettingAnimation_Skill2;
                    break;
                case TypeAnimation.Skill3:
                    result = SettingAnimation_Skill3;
                    break;
                case TypeAnimation.Spin:
                    result = SettingAnimation_Spin;
                    break;
                case TypeAnimation.Talk:
                    result = SettingAnimation_Talk;
                    break;
                case TypeAnimation.Walk:
                    result = SettingAnimation_Walk;
                    break;
                case TypeAnimation.Whistle:
                    result = SettingAnimation_Whistle;
                    break;
            }
            // Single exit: this is the one assignment made by the matching case, or the initial
            // null.
            return result;
        }
    }

    /// <summary>
    /// Serializable lets Unity store this class inline inside the settings asset and draw its
    /// fields under each slot; unlike SpriteLayeringCustom, it is not an asset of its own.
    /// </summary>
    [System.Serializable]
    public class SpriteDataSettingsDetail
    {
        /// <summary>
        /// Set by hand in the inspector and not checked against the slot it sits in; GetSetting
        /// never reads it.
        /// </summary>
        public TypeAnimation        typeAnimation;
        /// <summary>
        /// Stored frame count; nothing in this file reads or validates it, and it is 0 until set.
        /// </summary>
        public int                  totalFrame;
        /// <summary>
        /// Looping flag; it is false on a new slot.
        /// </summary>
        public bool                 looping;
        /// <summary>
        /// These three disable flags are false on a new slot, so nothing is disabled until they are
        /// ticked in the inspector.
        /// </summary>
        public bool disableHorizontal;
        public bool disableVertical;
        public bool disableButtons;
        /// <summary>
        /// Duration and extra speed are plain floats with no range check here; both start at 0.
        /// </summary>
        public float durationAnimation;
        public float extraSpeed;
        /// <summary>
        /// Reference to a separate SpriteLayeringCustom asset; it is null when left empty, and that
        /// asset's own animation field is not checked against this slot.
        /// </summary>
        public SpriteLayeringCustom customLayer;
        public SpriteCollider spriteCollider;
    }
}
