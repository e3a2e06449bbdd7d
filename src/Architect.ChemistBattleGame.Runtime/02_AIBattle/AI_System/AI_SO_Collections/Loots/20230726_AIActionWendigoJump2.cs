/*
 * Plays a three-phase jump on an enemy: it moves the main renderer's local position up by offset
 * and back and squashes the shadow scale, driven by JumpState and a timer advanced in Run. Setup
 * must run before Run, since it disables the enemy collider and records the start position and
 * shadow size; Reset turns the collider back on. An explosion spawns once when the animation
 * reaches indexFrameToSpawn, in any phase.
 */
using System;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Wendigo/Jump2", fileName = "AI_Action_Wendigo_Jump2")]

    public class AIActionWendigoJump2 : AIAction
    {
        enum JumpState
        {
            Jump_Up,
            Jump_Stay,
            Jump_Down,
            END
        }

        // manually set
        private Vector3 targetSize = new Vector3(1f, 0.5f, 1f);

        public Vector3 offset;

        [Header("Time Jump")]
        public float timeJumpUp;

        public float timeJumpStay;

        public float timeJumpDown;

        [Header("Curve")]
        public AnimationCurve curveUp;

        public AnimationCurve curveDown;

        [Header("Explosion")]
        public GlobalEnum.ExplosionID explosionID;

        public int indexFrameToSpawn;

        public Vector3 offsetExplosion;

        private bool isFinishSpawn;

        private JumpState JUMP_STATE;

        private Vector3 targetPosUP;

        private Vector3 targetPosDown;

        private Vector3 lerp;

        private Vector3 lerpSize;

        private Vector3 defaultSize;

        private float t;

        private float curT;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isFinishSpawn = false;
        }

        public override void Setup()
        {
            base.Setup();
            JUMP_STATE  = JumpState.Jump_Up;
            t           = 0;
            isFinishSpawn = false;
            enemy.SetCollider(false);
            // The up and down targets come from the renderer's local position at Setup, so the
            // jump returns to wherever the sprite sat when it began.
            var position                        = enemy.enemyAnimation.GetRenderMain.transform.localPosition;
            targetPosUP                         = new Vector3(position.x, position.y, position.z) + offset;
            targetPosDown                       = new Vector3(position.x, position.y, position.z);
            defaultSize                         = new Vector3(enemy.Shadow.localScale.x, enemy.Shadow.localScale.y, enemy.Shadow.localScale.z);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            t += Time.deltaTime;
            
            switch (JUMP_STATE)
            {
                case JumpState.Jump_Up:
                    // Normalised phase progress; e.g. timeJumpUp 0.5 and t 0.25 give curT 0.5,
                    // which is fed to curveUp.
                    curT                            = t / timeJumpUp;
                    // On the frame t passes timeJumpUp the state switches to Stay, but the lerp
                    // below still runs once with curT above 1.
                    if (t > timeJumpUp)
                    {
                        t = 0;
                        JUMP_STATE = JumpState.Jump_Stay;
                    }

                    // Lerps from the current position rather than the start, so each frame moves a
                    // curve-valued fraction of the remaining gap; Vector3.Lerp clamps that
                    // fraction to the range 0 to 1.
                    lerp                            = Vector3.Lerp(enemy.enemyAnimation.GetRenderMain.transform.localPosition, 
                        targetPosUP, curveUp.Evaluate(curT));
                    enemy.enemyAnimation.GetRenderMain.transform.localPosition = lerp;
                    
                    lerpSize                        = Vector3.Lerp(defaultSize, targetSize, curveUp.Evaluate(curT));
                    enemy.Shadow.localScale         = lerpSize;

                    break;
                case JumpState.Jump_Stay:
                    // Only waits; neither position nor shadow changes in this phase.
                    if (t > timeJumpStay)
                    {
                        t = 0;
                        JUMP_STATE = JumpState.Jump_Down;
                    }

                    break;
                case JumpState.Jump_Down:
                    curT                            = t / timeJumpDown;
                    if (t > timeJumpDown)
                    {
                        t = 0;
                        JUMP_STATE = JumpState.END;
                    }

                    lerp                            = Vector3.Lerp(enemy.enemyAnimation.GetRenderMain.transform.localPosition, 
                        targetPosDown, curveDown.Evaluate(curT));

                    enemy.enemyAnimation.GetRenderMain.transform.localPosition = lerp;

                    // The shadow grows back from targetSize to the size recorded at Setup as
                    // curveDown rises.
                    lerpSize                        = Vector3.Lerp(targetSize, defaultSize, curveDown.Evaluate(curT));
                    enemy.Shadow.localScale         = lerpSize;

                    break;
            }

            // Checked after the switch in every phase, END included, so the frame index alone
            // decides when the explosion spawns.
            if (enemy.IndexFrameAnimation == indexFrameToSpawn && isFinishSpawn == false)
            {
                isFinishSpawn = true;
                BattleController.Instance.explosionPoolingController.SpawnExplosion(
                    CharacterIDEnum.CharacterType.ENEMY, explosionID, enemy.POSITION + offsetExplosion);
            }
        }

        public override void Reset()
        {
            // Also zeroes ExtraSpeed; the renderer position and shadow scale are left as Run last
            // set them.
            enemy.ExtraSpeed            = 0;
            t                           = 0;
            isFinishSpawn               = false;
            enemy.SetCollider(true);
        }
    }
}
