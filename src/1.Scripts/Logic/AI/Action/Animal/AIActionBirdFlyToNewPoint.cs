/*
 * Flies a bird from its current area to a different one. Setup always starts in TAKE_OFF and plays
 * the take-off sound. It asks BirdManager for an area index different from the bird's current one,
 * picks a random point there, records the new index on the bird and fixes the direction. Run
 * raises the sprite and shrinks the shadow over 1 s, then travels in a straight line. Within 80
 * units of the point it lands over 0.8 s and marks the current animation finished. Reset clears
 * the landing flag and the extra speed.
 */
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Bird/FlyToNewPoint", fileName = "AI_Action_Bird_FlyToNewPoint")]
    public class AIActionBirdFlyToNewPoint : AIAction
    {
        /// <summary>
        /// Only TAKE_OFF and LANDING animate. FLY and NONE just travel along dir.
        /// </summary>
        private enum FlyState {NONE, TAKE_OFF , FLY , LANDING }
        private readonly float durTakeOff = 1f;
        /// <summary>
        /// Take-off lasts 1 s and landing 0.8 s.
        /// </summary>
        private readonly float durLanding = 0.8f;

        private readonly float flyHeight = 30f;

        private float currentAngle;
        private Vector3 lastP;

        private Vector2 posBack;

        FlyState state;

        /// <summary>
        /// Set when landing starts. It is cleared only in Setup and Reset, so landing starts at
        /// most once per run.
        /// </summary>
        private bool handleLanding;

        private float t;
        private Vector3 sizeShadow;
        /// <summary>
        /// Raised pose with the same z, -250, as the ground pose used on landing, so only the
        /// height changes.
        /// </summary>
        private Vector3 heightSprite;

        private Vector3 lerpSize;
        private Vector3 lerpHeightSprite;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            handleLanding = false;
            t = 0;
            state = FlyState.TAKE_OFF;
            
            t = 0;
            sizeShadow = new Vector3(((Animal)enemy).Data.sizeShadow.x, ((Animal)enemy).Data.sizeShadow.y, 0f);
            heightSprite = new Vector3(0, 0 + flyHeight, -250);

            Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Character_Bird_StartFly,((Animal)enemy).POSITION);

            // The new index is stored on the bird so that the next flight picks an area other than
            // this one.
            var randonIndex = BirdManager.Instance.GET_ANOTHER_INDEX(((Animal)enemy).INDEX_POSITION);
            posBack = BirdManager.Instance.GET_RANDOM_POSITION_IN_AREA(randonIndex);
            ((Animal)enemy).INDEX_POSITION = randonIndex;

            currentAngle = Mathf.Atan2(posBack.y - ((Animal)enemy).POSITION.y, posBack.x - ((Animal)enemy).POSITION.x) * 180 / Mathf.PI;
            lastP = new Vector3(((Animal)enemy).POSITION.x, ((Animal)enemy).POSITION.y, ((Animal)enemy).POSITION.z);
            dir = DegreeToVector2(currentAngle);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {

            switch (state)
            {
                case FlyState.TAKE_OFF:
                    {
                        t += Time.deltaTime;

                        // Uses a strict < test. Once 1 s has passed, the state moves to FLY, which
                        // has no case and so only travels.
                        if (t < durTakeOff)
                        {
                            lerpSize = Vector3.Lerp(sizeShadow, Vector3.zero, t / durTakeOff);
                            ((Animal)enemy).Shadow.localScale = lerpSize;

                            // The sprite blends from the shadow's local position to the raised
                            // pose over the take-off.
                            lerpHeightSprite = Vector3.Lerp(((Animal)enemy).Shadow.localPosition, heightSprite, t / durTakeOff);
                            ((Animal)enemy).anim.GetRenderMain.transform.localPosition = lerpHeightSprite;
                        }
                        else
                        {
                            state = FlyState.FLY;
                            t = 0;
                        }
                    }
                        break;
                case FlyState.LANDING:
                {
                    t += Time.deltaTime;

                    if (t < durLanding)
                    {
                        lerpSize = Vector3.Lerp(Vector3.zero, sizeShadow, t / durLanding);
                        ((Animal)enemy).Shadow.localScale = lerpSize;

                        // The sprite comes down to (0, 0, -250) while the shadow grows back to the
                        // size from the enemy data.
                        lerpHeightSprite = Vector3.Lerp(heightSprite, new Vector3(0,0,-250), t / durLanding);
                        ((Animal)enemy).anim.GetRenderMain.transform.localPosition = lerpHeightSprite;
                    }
                    else
                    {
                        state = FlyState.NONE;
                        t = 0;
                        
                        ((Animal)enemy).battleAI.CurrentAILogic.GetAnimation.SetFinish();
                    }
                }
                    break;
                default:
                    break;
            }

            ((Animal)enemy).Move(dir);
            SetDirection(dir);

            // The 80-unit trigger starts the 0.8 s landing early, so the bird is still moving
            // while it comes down.
            if (Vector2.Distance(posBack, ((Animal)enemy).POSITION) < 80f && state != FlyState.LANDING && !handleLanding)
            {
                handleLanding = true;
                t = 0;
                state = FlyState.LANDING;
            }
        }

        public override void Reset()
        {
            handleLanding = false;
            ((Animal)enemy).ExtraSpeed = 0;
        }
    }
}
