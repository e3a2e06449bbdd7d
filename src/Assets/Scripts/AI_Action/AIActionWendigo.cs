/*
 * Plays a timed three-stage jump by moving the enemy's main sprite renderer locally while the
 * collider is off. The sprite rises toward its start position plus offset, holds, then comes back
 * down. The shadow shrinks toward targetSize on the way up and regrows on the way down. Only
 * during the hold does the enemy move toward the player, with extraSpeed applied. Reset turns the
 * collider back on and clears the boost.
 */
using UnityEngine;

namespace ChemistBattleAI {
    [CreateAssetMenu(menuName = "Battle/AI Action/Wendigo/Jump1", fileName = "AI_Action_Wendigo_Jump1")]
    public class AIActionWendigoJump1 : AIAction {
        public Vector3 offset;
        public float extraSpeed;
        [Header("Time Jump")]
        public float timeJumpUp;
        public float timeJumpStay;
        public float timeJumpDown;
        [Header("Curve")]
        public AnimationCurve curveUp;
        public AnimationCurve curveDown;
        JumpState JUMP_STATE;
        Vector3 targetPosUP;
        Vector3 targetPosDown;
        /// <summary>
        /// Shadow scale at the top of the jump. It is absolute, not relative to defaultSize.
        /// </summary>
        Vector3 targetSize = new Vector3(1.0f, 0.5f, 1.0f);
        Vector3 lerp;
        Vector3 lerpSize;
        Vector3 defaultSize;
        Vector2 dirMove;
        float t;
        float curT;

        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            JUMP_STATE = JumpState.Jump_Up;
            t = 0; 
            // The collider stays off through every stage until Reset.
            enemy.SetCollider(false);
            // Captures the sprite's resting local position, so targetPosDown brings it back to the
            // same spot.
            Vector3 pos = enemy.enemyAnimation.GetRenderMain.transform.localPosition;
            targetPosUP = new Vector3(pos.x, pos.y, pos.z) + offset;
            targetPosDown = new Vector3(pos.x, pos.y, pos.z);
            defaultSize = new Vector3(enemy.Shadow.localScale.x, enemy.Shadow.localScale.y, enemy.Shadow.localScale.z);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            t += Time.deltaTime;
            switch (JUMP_STATE) {
                case JumpState.Jump_Up:
                    curT = t / timeJumpUp;
                    // The stage switch is checked before the lerp. The last frame of a stage still
                    // applies with curT above 1, and the next stage starts from t = 0.
                    if (t > timeJumpUp) {
                        t = 0;
                        JUMP_STATE = JumpState.Jump_Stay;
                    }
                    // The lerp starts from the current position, not the start position, so each
                    // frame covers the curve's fraction of the remaining distance. With a curve
                    // value of 0.5 on two frames, the sprite goes half way, then three quarters.
                    lerp = Vector3.Lerp(enemy.enemyAnimation.GetRenderMain.transform.localPosition,
                        targetPosUP, curveUp.Evaluate(curT));
                    enemy.enemyAnimation.GetRenderMain.transform.localPosition = lerp;
                    lerpSize = Vector3.Lerp(defaultSize, targetSize, curveUp.Evaluate(curT));
                    enemy.Shadow.localScale = lerpSize;
                    break;
                case JumpState.Jump_Stay:
                    if (t > timeJumpStay) {
                        t = 0;
                        JUMP_STATE = JumpState.Jump_Down;
                    }
                    break;
                case JumpState.Jump_Down:
                    curT = t / timeJumpDown;
                    if (t > timeJumpDown) {
                        t = 0;
                        JUMP_STATE = JumpState.END;
                    }
                    lerp = Vector3.Lerp(enemy.enemyAnimation.GetRenderMain.transform.localPosition,
                        targetPosDown, curveDown.Evaluate(curT));
                    enemy.enemyAnimation.GetRenderMain.transform.localPosition = lerp;
                    lerpSize = Vector3.Lerp(targetSize, defaultSize, curveDown.Evaluate(curT));
                    enemy.Shadow.localScale = lerpSize;
                    break;
            }

            // ExtraSpeed set here stays in force through Jump_Down until Reset.
            if (JUMP_STATE == JumpState.Jump_Stay) {
                if (enemy.ExtraSpeed != extraSpeed) {
                    enemy.ExtraSpeed = extraSpeed;
                }
                var nAngle = Mathf.Atan2(_player.POSITION.y - enemy.POSITION.y, _player.POSITION.x - enemy.POSITION.x) * 180f / Mathf.PI;
                dirMove = DegreeToVector2(nAngle);
                // Within 10 units the enemy holds position. For a player 8 units away, dirMove is
                // computed but Move is not called.
                if (Vector3.Distance(_player.POSITION, enemy.POSITION) > 10) {
                    Move(dirMove);
                }
            }
        }

        /// <summary>
        /// Restores the collider. The sprite position and shadow scale stay as the down stage left
        /// them.
        /// </summary>
        public override void Reset() {
            enemy.ExtraSpeed = 0;
            t = 0;
            enemy.SetCollider(true);
        }

        /// <summary>
        /// END has no case in Run, so once it is reached the sprite and shadow stay where they are.
        /// </summary>
        enum JumpState
        {
            Jump_Up,
            Jump_Stay,
            Jump_Down,
            END
        }
    }
}
