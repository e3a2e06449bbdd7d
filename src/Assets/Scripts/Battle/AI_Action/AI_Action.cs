/*
 * Base class for enemy behaviours kept as ScriptableObject assets. A subclass is bound to one
 * enemy through Init, driven by repeated Run calls with that enemy and the player, and rearmed
 * with Reset. Init must come first, because every helper reads the enemy it stores. The helpers
 * clamp movement through the enemy's area check, pick a random allowed direction that the enemy's
 * raycast circle does not restrict, ignore facing changes during knockback, and sort a
 * displacement into one of four directions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
	public abstract class AIAction : ScriptableObject
	{
        protected Enemy enemy;

        protected Vector3 dir = Vector3.zero;

        protected bool startHandle;

        /// <summary>
        /// Both fields receive layer indices from LayerMask.NameToLayer, not bit masks.
        /// </summary>
        protected int rayLayerMaskEnemy;
        protected int rayLayerMaskObstacle;

        protected float rayDistance;

        protected float durationAnimation;

        private float angle;

        protected List<GlobalEnum.Direction> tempDirCanMoved = new List<GlobalEnum.Direction>();
        private List<GlobalEnum.Direction> listDirectionCanMoved;

        protected Vector2 lastVecDir;
        protected Vector2 newVecDir;

        public abstract void Run(Enemy _enemy, PlayerCharacter _player);
        public abstract void Reset();

        public virtual void Setup()
        {

        }

        public virtual void Init(Enemy _enemy)
        {
            // Init also installs a fresh empty direction list, so GetRandomMoveDirection yields
            // Vector2.zero until SetListDirectionCanMoved supplies one.
            this.enemy = _enemy;
            startHandle = false;
            rayLayerMaskEnemy = LayerMask.NameToLayer(StaticText.LAYER_ENEMY);
            rayLayerMaskObstacle = LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES);
            rayDistance = 100f;
            listDirectionCanMoved = new List<GlobalEnum.Direction>();
        }

        public void SetDuration(float dur)
        {
            this.durationAnimation = dur;
        }

        protected virtual void ChangeNewDirectionMove() { }

        protected void Move(Vector2 vecDir)
        {
            // The request first goes through the enemy's area check. The checked vector, not the
            // request, is what moves the enemy and what is kept in lastVecDir.
            newVecDir = enemy.CheckMoveInsideArea(vecDir);
            if (lastVecDir != newVecDir)
            {
                lastVecDir = newVecDir;
            }
            this.enemy.Move(newVecDir);
        }

        /// <summary>
        /// Dapatkan Direksi Acak brdasarkan listDirectionCanMoved
        /// </summary>
        protected Vector2 GetRandomMoveDirection()
        {
            int countList = listDirectionCanMoved.Count;
            tempDirCanMoved.Clear();

            // Keeps each allowed direction that is absent from the restricted list. With Top,
            // Right and Left allowed and Right restricted, the pick is Top or Left with equal
            // odds; if nothing survives, the method returns Vector2.zero.
            for (int i = 0; i < listDirectionCanMoved.Count; i++)
            {
                bool _isSaveDir = true;
                for(int j = 0; j < enemy.raycastCharacterCircle.ListRestrictedToMoved.Count; j++)
                {
                    if (listDirectionCanMoved[i] == enemy.raycastCharacterCircle.ListRestrictedToMoved[j])
                    {
                        _isSaveDir = false;
                        break;
                    }
                }

                if(_isSaveDir)
                    tempDirCanMoved.Add(listDirectionCanMoved[i]);
            }

            if (tempDirCanMoved.Count > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, tempDirCanMoved.Count);

                return FungsiJagat.GetVectorFromDirection(tempDirCanMoved[randomIndex]);
            }

            return Vector2.zero;
        }

        protected void SetListDirectionCanMoved(List<GlobalEnum.Direction> tempListDirectionCanMoved)
        {
            // Stores the caller's list itself, so later edits to that list reach
            // GetRandomMoveDirection.
            listDirectionCanMoved = tempListDirectionCanMoved;
        }

        protected void SetDirection(Vector2 tempDir)
        {
            // Facing changes are dropped while the enemy is in knockback.
            if (this.enemy.STATE_MOVE == GlobalEnum.StateMove.KNOCK_BACK)
                return;

            this.enemy.SetDirection(tempDir);
        }

        protected GlobalEnum.Direction GetDirection(Vector3 lastPosition, Vector3 nextPosition)
        {
            GlobalEnum.Direction tempDir = GlobalEnum.Direction.None;

            // The Vector3 difference becomes a Vector2, so depth is ignored; a zero difference
            // returns None.
            Vector2 dir = nextPosition - lastPosition;

            if (dir == Vector2.zero)
                return tempDir;

            angle = Mathf.Atan2(dir.y, dir.x);

            // Atan2 gives radians from -pi to pi, split at about pi/4 and 3pi/4. A step of (3, 1)
            // gives 0.32 and Right, (0, 2) gives 1.57 and Top, and (-1, 0) gives pi, which falls
            // through to Left.
            if (angle <= 2.355f && angle > 0.785f)
                tempDir = GlobalEnum.Direction.Top;
            else if (angle <= 0.785f && angle > -0.785f)
                tempDir = GlobalEnum.Direction.Right;
            else if (angle <= -0.785f && angle > -2.355f)
                tempDir = GlobalEnum.Direction.Bottom;
            else
                tempDir = GlobalEnum.Direction.Left;


            return tempDir;
        }

        protected Vector2 DegreeToVector2(float angle)
        {
            // Degrees become a unit vector, so 90 gives roughly (0, 1).
            float newAngle = angle * Mathf.Deg2Rad;
            return new Vector2(Mathf.Cos(newAngle), Mathf.Sin(newAngle));
        }

        protected List<Vector3> GetTargetFromPath()
        {
            List<Vector3> listPathTarget = null;

            return listPathTarget;
        }
	}
}
