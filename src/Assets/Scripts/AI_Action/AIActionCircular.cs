/*
 * Steers the enemy toward a random point picked near where it first runs. It turns at most
 * rotationSpeed degrees per second while moving forward at its status speed, so near the point it
 * keeps turning instead of stopping.
 */
using UnityEngine;

namespace ChemistBattleAI {
    [CreateAssetMenu(menuName = "Battle/AI Action/Circular", fileName = "AI_Action_Circular")]
    public class AIActionCircular : AIAction {
        Vector3 target;
        Vector3 defaultTarget;
        float currentAngle;
        float targetAngle;
        Vector3 pos;
        public float rotationSpeed = 90f;  // Degrees per second

        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
            defaultTarget = Vector3.zero;
            target = defaultTarget;
            // This first angle points at the world origin, because no target has been picked yet.
            currentAngle = GetAngleToTarget();
        }
        public override void Setup() {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            // Zero means no target yet. The first Run picks a point within 50 units on x and y of
            // the current position and then keeps it.
            if (defaultTarget == Vector3.zero) {
                defaultTarget = enemy.transform.position + new Vector3(Random.Range(-50f, 50f), Random.Range(-50f, 50f), 0);
            }

            if (target != defaultTarget) {
                target = defaultTarget;
            }

            // MoveTowardsAngle turns the short way round and caps each step. At 90 degrees per
            // second and 60 frames per second, the heading changes by at most 1.5 degrees per
            // frame.
            targetAngle = GetAngleToTarget();
            // Rotate towards the target angle
            currentAngle = Mathf.MoveTowardsAngle(currentAngle, targetAngle, rotationSpeed * Time.deltaTime);

            // Move along the new angle direction
            enemy.transform.position += Quaternion.Euler(0, 0, currentAngle) * Vector3.right * enemy.characterStatus.GetStatus.Speed * Time.deltaTime;
            pos = enemy.transform.position;
            // z follows y: y = 20 gives z = 2.
            pos.z = pos.y / 10;
            enemy.transform.position = pos;
            dir = DegreeToVector2(currentAngle);
            SetDirection(dir);
        }

        public override void Reset() {
        }

        float GetAngleToTarget() {
            Vector3 direction = target - enemy.transform.position;
            return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        }
    }
}
