/*
 * Drives a frame-by-frame sprite animation for an enemy. It is a ScriptableObject that holds three
 * direction-specific lists of sprite names and a playback duration. Init binds it to an enemy and
 * picks how many loops to play. Each call to Run then advances the clock, and at each frame
 * boundary it chooses the sprite list that matches the enemy's current facing and tells the enemy
 * which frame fired. When the loop count reaches zero the animation reports finished; Reset rearms
 * it for another run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Animation", fileName = "AI_Animation_")]
    public class AIAnimation : ScriptableObject
    {
        #region PROPERTIES
        public string UniqueID => uniqueID;
        /// <summary>
        /// Total time of one loop in seconds. Init and Run divide it by the sprite count to get the
        /// time per frame.
        /// </summary>
        public float duration
        {
            set
            {
                totalDuration = value;
            }

            get
            {
                return totalDuration;
            }
        }

        public Vector2 RandomLoop => randomLoop;
        /// <summary>
        /// Loops still to play. Run decrements it at the end of each loop, and the animation
        /// finishes when it reaches zero or below.
        /// </summary>
        public int ResultLoop
        {
            set { resultLoop = value; }
            get { return resultLoop; }
        }
        #endregion

        /// <summary>
        /// A non-zero value here takes priority over randomLoop in SetLoopAnimation.
        /// </summary>
        [SerializeField]
        private int fixedLoop;
        /// <summary>
        /// Loop-count range. x is the inclusive minimum and y the exclusive maximum, because it is
        /// passed to the int overload of Random.Range.
        /// </summary>
        [SerializeField]
        private Vector2 randomLoop;
        [SerializeField]
        private float totalDuration = 0.00f;
        /// <summary>
        /// Sprite names per facing. SetCurrentData chooses between these lists, and
        /// ClearAnimationSprites empties all three.
        /// </summary>
        [Header("Setting Sprites")]
        public List<string> AnimationTop;
        public List<string> AnimationRightLeft;
        public List<string> AnimationDown;

        /// <summary>
        /// Per-frame collider, dust and sound settings. They are hidden from the default inspector
        /// and are not read in this class.
        /// </summary>
        [HideInInspector] public List<ColliderSettings> listColliderSetting;
        [HideInInspector] public List<EnemyDustSettings> listEnemyDustSetting;
        [HideInInspector] public List<SfxPerFrame> listSfxPerFrame;
        /// <summary>
        /// Identifier assigned by OnValidate.
        /// </summary>
        [HideInInspector] public string uniqueID;

        protected int indexFrame = 0;
        protected List<string> currentSprites;
        protected GlobalEnum.Direction currentDirection;
        protected Enemy enemy;
        /// <summary>
        /// Seconds elapsed in the current loop. Run resets it to zero at each loop boundary instead
        /// of carrying the overshoot forward.
        /// </summary>
        protected float t = 0.00f;
        /// <summary>
        /// Seconds per frame. Example: a duration of 1 with 4 sprites gives 0.25, so frames fire
        /// once t reaches 0, 0.25, 0.5 and 0.75.
        /// </summary>
        protected float div;
        protected bool isFinished = false;
        protected int resultLoop = 0;

        /// <summary>
        /// Must run before Run or Reset, because both rely on the enemy reference and sprite list
        /// set here. It always starts facing Bottom with the down sprites.
        /// </summary>
        public virtual void Init(Enemy _enemy)
        {
            t = 0.00f;
            enemy = _enemy;
            indexFrame = 0;
            currentSprites = AnimationDown;
            currentDirection = GlobalEnum.Direction.Bottom;
            enemy.IndexFrameAnimation = indexFrame;
            // Uses the down list's count. If SetCurrentData later switches to a list of different
            // length, this spacing stays until the next loop boundary.
            div = (float)duration / (float)currentSprites.Count;
            isFinished = false;

            SetLoopAnimation();
        }

        /// <summary>
        /// Picks the loop count. A fixed count wins; otherwise the count is random in [x, y); if
        /// both are unset it plays once. Example: randomLoop (2, 5) yields 2, 3 or 4.
        /// </summary>
        void SetLoopAnimation()
        {
            if(fixedLoop != 0)
                resultLoop = fixedLoop;
            else if (randomLoop != Vector2.zero)
                resultLoop = UnityEngine.Random.Range((int)randomLoop.x, (int)randomLoop.y);
            else
                resultLoop = 1;
        }

        /// <summary>
        /// At most one frame advances per call. If several frame boundaries pass within one
        /// deltaTime, the frames catch up over the following calls, as long as t is still within
        /// duration.
        /// </summary>
        public virtual void Run(Enemy _enemy, PlayerCharacter _player)
        {
            t += Time.deltaTime;
            // Once t passes duration, the remaining frames of that loop are skipped and the else
            // branch starts the next loop.
            if (t <= duration)
            {
                // The count check stops indexFrame from running past the end of the list while t
                // is still inside the duration.
                if (t >= ((float)indexFrame * div) && indexFrame != currentSprites.Count)
                {
                    SetCurrentData();
                    // Any exception raised by the enemy's frame trigger, or by indexing a shorter
                    // list after a direction change, is swallowed. The frame index still advances.
                    try
                    {
                        enemy.TriggerFrame(indexFrame, currentSprites[indexFrame]);
                    }
                    catch (Exception)
                    {
                    }

                    enemy.IndexFrameAnimation = indexFrame;
                    indexFrame++;
                }
            }
            else
            {
                // Starts the next loop at frame zero. div is recomputed because the facing may
                // have switched to a list of another length.
                indexFrame = 0;
                t = 0f;
                div = duration / (float)currentSprites.Count;
                enemy.IndexFrameAnimation = indexFrame;
                // A loop count of zero or less set before Run still finishes after a single loop,
                // because the check is <= 0.
                resultLoop--;
                if (resultLoop <= 0)
                    isFinished = true;
            }
        }

        public bool IsFinished()
        {
            return isFinished;
        }

        /// <summary>
        /// Ends playback immediately. IsFinished becomes true no matter how many loops were left.
        /// </summary>
        public void SetFinish()
        {
            resultLoop = 0;
            isFinished = true;
        }

        /// <summary>
        /// Does nothing until Init has bound an enemy. It rearms the finished flag, frame index and
        /// loop count but leaves t as it is.
        /// </summary>
        public virtual void Reset()
        {
            if (enemy == null) return;
            isFinished = false;
            indexFrame = 0;
            enemy.IndexFrameAnimation = indexFrame;
            SetLoopAnimation();

        }

        /// <summary>
        /// Assigns an identifier only when uniqueID equals the empty string, so an existing
        /// identifier stays stable across later validations.
        /// </summary>
        public void OnValidate()
        {
            if (uniqueID != "") return;
            uniqueID = GetUniqueID();
        }

        /// <summary>
        /// Syncs the cached facing with the enemy and swaps currentSprites to the list for that
        /// facing. Directions not listed in the switch keep the current list.
        /// </summary>
        protected void SetCurrentData()
        {
            if (currentDirection != enemy.CurrentDirection)
            {
                currentDirection = enemy.CurrentDirection;
            }

            // Diagonals are grouped with the vertical list they lean toward. TopRight and LeftTop
            // use the top sprites, while RightBottom and BottomLeft use the down sprites.
            switch (currentDirection)
            {
                case GlobalEnum.Direction.Top:
                case GlobalEnum.Direction.TopRight:
                case GlobalEnum.Direction.LeftTop:
                    if (currentSprites != AnimationTop)
                    {
                        currentSprites = AnimationTop;
                    }
                    break;
                case GlobalEnum.Direction.Right:
                case GlobalEnum.Direction.Left:
                    if (currentSprites != AnimationRightLeft)
                    {
                        currentSprites = AnimationRightLeft;
                    }
                    break;
                case GlobalEnum.Direction.RightBottom:
                case GlobalEnum.Direction.Bottom:
                case GlobalEnum.Direction.BottomLeft:
                    if (currentSprites != AnimationDown)
                    {
                        currentSprites = AnimationDown;
                    }
                    break;
            }

            return;
        }

        /// <summary>
        /// Builds the identifier as decimal text: whole seconds since the Unix epoch, followed by
        /// two random numbers from 0 to 999999.
        /// </summary>
        public string GetUniqueID()
        {
            DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            int cur_time = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
            int randomNum = UnityEngine.Random.Range(0, 1000000);

            int seed = UnityEngine.Random.Range(0, 1000000);
            // Plain concatenation with no separators. For example, time 100, randomNum 42 and seed
            // 7 give "100427".
            return string.Concat(cur_time, randomNum) + seed;
        }

        /// <summary>
        /// Leaves all three lists non-null and empty, creating any list that is missing.
        /// </summary>
        public void ClearAnimationSprites()
        {
            if (AnimationTop == null)
                AnimationTop = new List<string>();
            else
                AnimationTop.Clear();


            if (AnimationDown == null)
                AnimationDown = new List<string>();
            else
                AnimationDown.Clear();


            if (AnimationRightLeft == null)
                AnimationRightLeft = new List<string>();
            else
                AnimationRightLeft.Clear();


        }
    }
}
