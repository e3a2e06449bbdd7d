/*
 * Holds several ScriptableObject enemy behaviours, each an AIAction whose Init, Setup, Run and
 * Reset are called from outside. Setup prepares state for one use, Run is called every tick, and
 * Reset clears what must not carry over. Several actions key their work to
 * enemy.IndexFrameAnimation and fire each step once when the animation reaches a configured frame.
 * The caterpillar hide and unhide pair move the body and then its nails between the helper and
 * enemy layers in matching order. The shield settings action creates the EnemyShield that the
 * after-shaken and after-tumble actions reset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI {
    #region DROSERA ATTACK
    /// <summary>
    /// Stands still and, at each frame listed in listIndexFrameToSpawn, fires a burst of totalSpawn
    /// bullets from the enemy position plus offset, each in a direction picked at random.
    /// </summary>
    [CreateAssetMenu(menuName = "Battle/AI Action/Drosera/Attack 4", fileName = "AI_Action_Drosera_Attack4")]
    public class AIActionAttack4Drosera : AIAction {
        [SerializeField]
        GlobalEnum.BulletID projectileID;
        /// <summary>
        /// Animation frame indices, consumed in list order; each entry gives one burst.
        /// </summary>
        [SerializeField]
        List<int> listIndexFrameToSpawn;
        [SerializeField]
        Vector3 offset;
        /// <summary>
        /// Index of the next entry in listIndexFrameToSpawn to wait for.
        /// </summary>
        int indexSpawn;
        /// <summary>
        /// Last frame a burst fired on; -1 means none yet.
        /// </summary>
        int currentFrame;
        /// <summary>
        /// Bullets per burst, fixed at 4 by Setup rather than by the inspector.
        /// </summary>
        int totalSpawn;
        /// <summary>
        /// Candidate bullet directions. Each bullet picks one independently, so a burst can repeat
        /// a direction. Every entry has a negative y.
        /// </summary>
        List<Vector2> listSpawnPos = new List<Vector2>() {
            new Vector2 (-0.707f,-0.707f),
            new Vector2 (-0.656f,-0.755f),
            new Vector2 (-0.616f,-0.788f),
            new Vector2 (-0.574f,-0.819f),
            new Vector2 (-0.530f,-0.848f),
            new Vector2 (-0.469f,-0.883f),
            new Vector2 (-0.407f,-0.914f),
            new Vector2 (-0.326f, -0.946f),
            new Vector2 (-0.208f, -0.978f),
            new Vector2 (-0.105f, -0.995f),
            new Vector2 (0.0f, -1.0f),
            new Vector2 (0.707f,-0.707f),
            new Vector2 (0.656f,-0.755f),
            new Vector2 (0.616f,-0.788f),
            new Vector2 (0.574f,-0.819f),
            new Vector2 (0.530f,-0.848f),
            new Vector2 (0.469f,-0.883f),
            new Vector2 (0.407f,-0.914f),
            new Vector2 (0.326f, -0.946f),
            new Vector2 (0.208f, -0.978f),
            new Vector2 (0.105f, -0.995f),
        };

        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }
        public override void Setup() {
            base.Setup();
            // -1 matches no frame index, so the first listed frame is free to fire.
            currentFrame = -1;
            indexSpawn = 0;
            totalSpawn = 4;
        }
        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            Move(Vector2.zero);
            // Fires only when the animation sits on the awaited frame. The currentFrame check
            // blocks a repeat on the same frame. With {3, 7}, frame 3 gives 4 bullets and frame 7
            // gives 4 more. With {3, 3}, the second entry never fires before Reset because
            // currentFrame stays 3. Once indexSpawn passes the end of the list, nothing more
            // fires.
            if (indexSpawn < listIndexFrameToSpawn.Count && enemy.IndexFrameAnimation == listIndexFrameToSpawn[indexSpawn]
                && currentFrame != listIndexFrameToSpawn[indexSpawn]) {
                currentFrame = listIndexFrameToSpawn[indexSpawn];
                SpawnProjectile();
                indexSpawn += 1;
            }
        }

        void SpawnProjectile() {
            for (int i = 0; i < totalSpawn; i++) {
                // The integer Random.Range excludes its upper bound, so any index from 0 to Count
                // - 1 can come up.
                var dir = listSpawnPos[Random.Range(0, listSpawnPos.Count)];
                BattleController.Instance.bulletPoolingController
                    .SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + offset, GlobalEnum.Direction.None, dir, false);
            }
        }

        /// <summary>
        /// Clears burst progress only; totalSpawn is set again by Setup.
        /// </summary>
        public override void Reset() {
            currentFrame = -1;
            indexSpawn = 0;
        }
    }

    /// <summary>
    /// Turns the Drosera to face Bottom on Setup, then keeps it still every tick.
    /// </summary>
    [CreateAssetMenu(menuName = "Battle/AI Action/Drosera/Idle", fileName = "AI_Action_Drosera_Idle")]
    public class AIActionIdleDrosera : AIAction {
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            enemy.SetDirection(GlobalEnum.Direction.Bottom);
        }
        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            Move(Vector2.zero);
        }
        public override void Reset() {
        }
    }

    #endregion

    #region CATERPILLAR ATTACK
    /// <summary>
    /// Charges in a straight line toward where the player stood at Setup. The heading is never
    /// recomputed while running, and Run has no stop condition of its own.
    /// </summary>
    [CreateAssetMenu(menuName = "Battle/AI Action/CaterpillarMovePoint", fileName = "AI_Action_CaterpillarMovePoint_")]
    public class AIActionCaterpillarMovePoint : AIAction {
        [SerializeField]
        float extraSpeed;
        Vector3 targetPoint;
        float nAngle;
        CaterpillarController controller;
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            // Looked up once and kept across later uses of this asset.
            if (controller == null) {
                controller = enemy.GetComponent<CaterpillarController>();
            }
            // A snapshot, so later player movement does not steer the charge.
            targetPoint = PlayerCharacter.Instance.POSITION;
            MoveToPoint();
        }
        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            // Applies the configured boost every tick. Reset here leaves it in place.
            if (enemy.ExtraSpeed != extraSpeed) {
                enemy.ExtraSpeed = extraSpeed;
            }
            if (lastVecDir != (Vector2)dir) {
                lastVecDir = dir;
            }

            enemy.Move(dir);
            SetDirection(dir);
        }

        void MoveToPoint() {
            // Atan2 of the offset gives the heading in degrees. An enemy at (0,0) with the target
            // at (3,3) gives 45; with the target at (-2,0) it gives 180.
            nAngle = Mathf.Atan2(targetPoint.y - enemy.POSITION.y, targetPoint.x - enemy.POSITION.x) * 180f / Mathf.PI;
            dir = DegreeToVector2(nAngle);
        }
        public override void Reset() {

        }
    }

    /// <summary>
    /// Digs the caterpillar in. It spawns a dig particle, hides the shadow and keeps moving in its
    /// facing direction. It then moves the body and each nail to the helper layer as the animation
    /// reaches the listed frames.
    /// </summary>
    [CreateAssetMenu(menuName = "Battle/AI Action/HideCaterpillar", fileName = "AI_Action_Caterpillar_Hide")]
    public class AIActionHideCaterpillar : AIAction {
        [SerializeField]
        float extraSpeed;
        /// <summary>
        /// Entry 0 is the frame for the body and its animation object. Entry k (k ≥ 1) is the frame
        /// for controller.nails[k - 1], so the list can be at most one longer than nails.
        /// </summary>
        [SerializeField]
        List<int> indexFrameToHide;

        int counter;
        CaterpillarController controller;
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            counter = 0;
            if (controller == null) {
                controller = enemy.GetComponent<CaterpillarController>();
            }
            BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_caterpillar_dig, enemy.POSITION);
            enemy.Shadow.gameObject.SetActive(false);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            if (enemy.ExtraSpeed != extraSpeed) {
                enemy.ExtraSpeed = extraSpeed;
            }
            // The heading comes from the current facing each tick, not from a stored target.
            newVecDir = FungsiJagat.GetVectorFromDirection(enemy.CurrentDirection);
            if (lastVecDir != newVecDir) {
                lastVecDir = newVecDir;
            }

            enemy.Move(newVecDir);
            // Steps match strictly in list order. A later frame is ignored until the earlier one
            // has been seen, and a step is missed if its frame is skipped. With {2, 4, 6}, frame 2
            // moves the body, 4 moves nails[0] and 6 moves nails[1].
            if (counter < indexFrameToHide.Count && _enemy.IndexFrameAnimation == indexFrameToHide[counter]) {
                if (counter == 0) {
                    _enemy.gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_HELPER);
                    _enemy.enemyAnimation.gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_HELPER);
                } else {
                    controller.nails[counter - 1].gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_HELPER);
                }
                counter += 1;
            }
        }
        /// <summary>
        /// Clears the boost so the next action starts with ExtraSpeed 0. Layers are not restored
        /// here; the unhide action does that.
        /// </summary>
        public override void Reset() {
            counter = 0;
            enemy.ExtraSpeed = 0;
        }
    }

    /// <summary>
    /// Mirror of the hide action. It shows the shadow, holds still, and returns the body and then
    /// each nail to the enemy layer frame by frame, with the same index-to-object mapping.
    /// </summary>
    [CreateAssetMenu(menuName = "Battle/AI Action/UnhideCaterpillar", fileName = "AI_Action_Caterpillar_Unhide")]
    public class AIActionUnhideCaterpillar : AIAction {
        [SerializeField]
        float extraSpeed;
        [SerializeField]
        List<int> indexFrameToHide;

        int counter;
        CaterpillarController controller;
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            counter = 0;
            if (controller == null) {
                controller = enemy.GetComponent<CaterpillarController>();
            }
            enemy.Shadow.gameObject.SetActive(true);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            if (enemy.ExtraSpeed != extraSpeed) {
                enemy.ExtraSpeed = extraSpeed;
            }
            Move(Vector3.zero);
            if (counter < indexFrameToHide.Count && _enemy.IndexFrameAnimation == indexFrameToHide[counter]) {
                if (counter == 0) {
                    _enemy.gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_ENEMY);
                    _enemy.enemyAnimation.gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_ENEMY);
                } else {
                    controller.nails[counter- 1].gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_ENEMY);
                }
                counter += 1;
            }
        }
        public override void Reset() {
            counter = 0;
            enemy.ExtraSpeed = 0;
        }
    }
    #endregion

    /// <summary>
    /// On Setup, resets the enemy's shield if it has one, then keeps the enemy still.
    /// </summary>
    [CreateAssetMenu(menuName = "Battle/AI Action/AfterShaken", fileName = "AI_Action_AfterShaken")]
    public class AIActionAfterShaken : AIAction {
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            if (enemy.SHIELD != null) {
                enemy.SHIELD.Reset();
            }
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
        }
        public override void Reset()
        {

        }
    }


    /// <summary>
    /// Same behaviour as AIActionAfterShaken under its own asset menu entry.
    /// </summary>
    [CreateAssetMenu(menuName = "Battle/AI Action/AfterTumble", fileName = "AI_Action_AfterTumble")]
    public class AIActionAfterTumble : AIAction {
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            if (enemy.SHIELD != null) {
                enemy.SHIELD.Reset();
            }
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
        }
        public override void Reset()
        {

        }
    }

    /// <summary>
    /// Creates the enemy's EnemyShield once from the shieldArmor prefab, parented to the enemy.
    /// Later Setups find SHIELD already set and do nothing. isShield picks which of the shield and
    /// armor animations is shown; the other is hidden.
    /// </summary>
    [CreateAssetMenu(menuName = "Battle/AI Action/ShieldArmorSettings", fileName = "AI_Action_ShieldArmorSettings")]
    public class AIActionShieldArmorSettings : AIAction {
        public Vector3 offset;
        public GameObject shieldArmor;
        public bool isShield;
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        /// <summary>
        /// Unlike the other actions, this Setup does not call base.Setup.
        /// </summary>
        public override void Setup() {
            if (enemy.SHIELD == null) {
                GameObject go = Instantiate(shieldArmor, enemy.transform);
                // Local position, so offset is relative to the enemy.
                go.transform.localPosition = Vector3.zero + offset;
                enemy.SHIELD = go.GetComponent<EnemyShield>();
                enemy.SHIELD.INIT(isShield, enemy);
                enemy.SHIELD.animArmor.gameObject.SetActive(!isShield);
                enemy.SHIELD.animShield.gameObject.SetActive(isShield);
            }
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
        }
        public override void Reset()
        {

        }
    }
}
