/*
 * Flies a bird to a random spot in the event area and lands it there. It animates only the sprite
 * height and shadow, while the body moves in a straight line the whole time. Setup picks the
 * target and direction and sets extra speed to 25. If the sprite is already above the ground it
 * starts in FLY, otherwise in TAKE_OFF. Run steps a small state machine: TAKE_OFF lifts the sprite
 * and shrinks the shadow, and FLY settles them at full height. NONE only travels. Within 30 units
 * of the target, LANDING lowers the sprite, grows the shadow back and marks the current animation
 * finished. Reset clears the landing flag and extra speed.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Bird/Event", fileName = "AI_Action_Bird_Event")]
    public class AIActionBirdEvent : AIAction
    {
        /// <summary>
        /// NONE means travelling with no height change. The bird keeps moving along dir in every
        /// state.
        /// </summary>
        private enum FlyState
        {
            NONE,
            TAKE_OFF,
            FLY,
            LANDING
        }

        /// <summary>
        /// Take-off lasts 1 s, the FLY settle 0.3 s and landing 0.5 s.
        /// </summary>
        private readonly float durTakeOff = 1f;
        private readonly float durHandleFly = 0.3f;
        private readonly float durLanding = 0.5f;

        /// <summary>
        /// The sprite's raised y while flying.
        /// </summary>
        private readonly float flyHeight = 30f;

        private float currentAngle;
        private Vector3 lastP;

        private Vector2 posBack;

        /// <summary>
        /// The current phase. Setup sets it, and Run reads and changes it.
        /// </summary>
        FlyState state;

        /// <summary>
        /// Set when landing starts so the distance check in Run does not restart it. Cleared when
        /// landing ends and on Reset.
        /// </summary>
        private bool handleLanding;

        private float t;
        private Vector3 sizeShadow;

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

            // A sprite already raised above y 0 means the bird is in the air, so take-off is
            // skipped.
            if (((Animal)enemy).anim.GetRenderMain.transform.localPosition.y > 0)
            {
                state = FlyState.FLY;
            }
            else
            {
                state = FlyState.TAKE_OFF;
                ((Animal)enemy).anim.GetRenderMain.transform.localPosition = new Vector3(0, 0, -250);
            }

            t = 0;
            // The shadow's full size comes from the enemy data, and landing grows the shadow back
            // to it.
            sizeShadow = new Vector3(enemy.Data.sizeShadow.x, enemy.Data.sizeShadow.y, 0f);
            // Flying pose: raised by flyHeight, with a z of -50.
            heightSprite = new Vector3(0, 0 + flyHeight, -50);

            ((Animal)enemy).ExtraSpeed = 25f;
            // The target is picked once here and not changed during the flight.
            posBack = BirdManager.Instance.GET_RANDOM_POSITION_IN_AREA(BirdManager.Instance.INDEX_POINT_EVENT);
            currentAngle = Mathf.Atan2(posBack.y - enemy.POSITION.y, posBack.x - enemy.POSITION.x) * 180 / Mathf.PI;
            lastP = new Vector3(enemy.POSITION.x, enemy.POSITION.y, enemy.POSITION.z);
            // The direction is fixed at Setup, so the bird flies straight toward the target point.
            dir = DegreeToVector2(currentAngle);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            switch (state)
            {
                case FlyState.TAKE_OFF:
                    {
                        t += Time.deltaTime;

                        // The factor t / durTakeOff runs from 0 to 1 over 1 s. The sprite blends
                        // from the shadow's local position toward the flying pose.
                        if (t <= durTakeOff)
                        {
                            lerpSize = Vector3.Lerp(sizeShadow, Vector3.zero, t / durTakeOff);
                            ((Animal)enemy).Shadow.localScale = lerpSize;

                            lerpHeightSprite = Vector3.Lerp(enemy.Shadow.localPosition, heightSprite, t / durTakeOff);
                            ((Animal)enemy).anim.GetRenderMain.transform.localPosition = lerpHeightSprite;
                        }
                        else
                        {
                            state = FlyState.FLY;
                            t = 0;
                        }
                    }
                    break;
                case FlyState.FLY:
                    {
                        t += Time.deltaTime;

                        if (t <= durHandleFly)
                        {
                            // Each frame blends from the current values rather than fixed ones, so
                            // the shadow and sprite ease in toward zero and the flying pose.
                            lerpSize = Vector3.Lerp(enemy.Shadow.localScale, Vector3.zero, t / durHandleFly);
                            ((Animal)enemy).Shadow.localScale = lerpSize;

                            lerpHeightSprite = Vector3.Lerp(
                                ((Animal)enemy).anim.GetRenderMain.transform.localPosition, heightSprite,
                                t / durHandleFly);
                            ((Animal)enemy).anim.GetRenderMain.transform.localPosition = lerpHeightSprite;
                        }
                        else
                        {
                            if (state != FlyState.NONE)
                            {
                                // After the 0.3 s settle, the values are snapped to their exact
                                // end values and the state goes to NONE, which only travels.
                                state = FlyState.NONE;
                                t = 0;
                                ((Animal)enemy).Shadow.localScale = Vector3.zero;
                                ((Animal)enemy).anim.GetRenderMain.transform.localPosition = heightSprite;
                            }
                        }
                    }
                    break;
                case FlyState.LANDING:
                    {
                        t += Time.deltaTime;

                        if (t <= durLanding)
                        {
                            // Landing reverses take-off over 0.5 s: the shadow grows from zero to
                            // full size and the sprite comes down from the flying pose.
                            lerpSize = Vector3.Lerp(Vector3.zero, sizeShadow, t / durLanding);
                            ((Animal)enemy).Shadow.localScale = lerpSize;

                            lerpHeightSprite = Vector3.Lerp(heightSprite, Vector3.zero, t / durLanding);
                            ((Animal)enemy).anim.GetRenderMain.transform.localPosition = lerpHeightSprite;
                        }
                        else
                        {
                            state = FlyState.NONE;
                            t = 0;

                            ((Animal)enemy).Shadow.localScale = sizeShadow;
                            ((Animal)enemy).anim.GetRenderMain.transform.localPosition = new Vector3(0, 0, -250);

                            ((Animal)enemy).battleAI.CurrentAILogic.GetAnimation.SetFinish();

                            handleLanding = false;
                        }
                    }
                    break;
                default:
                    break;
            }

            ((Animal)enemy).Move(dir);
            SetDirection(dir);

            // Landing can start from any state except LANDING, including mid-take-off. The flag
            // keeps it from starting twice while it runs.
            if (Vector2.Distance(posBack, enemy.POSITION) < 30f && state != FlyState.LANDING && !handleLanding)
            {
                handleLanding = true;
                t = 0;
                state = FlyState.LANDING;
            }
        }

        public override void Reset()
        {
            handleLanding = false;
            enemy.ExtraSpeed = 0;
        }
    }
}
