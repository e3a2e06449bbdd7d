/*
 * A pooled projectile. SetController caches the components, and it must run before Init, because
 * Init writes to the renderer, collider and transform straight away. Init configures the bullet
 * from BulletData and the shooter's side. Each UPDATE then steps through the sprite frames, moves
 * the bullet along its direction at a curve-shaped speed, and handles two independent timers: the
 * animation cycle and the moving time. When a timer runs out, or when a trigger hits an allowed
 * layer, the bullet may spawn explosions or a monster. Reset then deactivates it and hands it back
 * to the controller.
 */
using System.Collections.Generic;
using UnityEngine;
using MonsterEnum;

namespace ChemistBattleAI
{
    public class BulletObject : MonoBehaviour, IUpdate
    {
        /// <summary>
        /// Only the direction switch in Init overwrites this. When freeDir is non-zero, or the
        /// direction matches no case, a reused bullet keeps the offset from its previous launch.
        /// </summary>
        private Vector3 offset = new Vector3(0, 0, -10);

        private BulletPoolingController controller;
        private BulletData data;

        private SpriteRenderer render;
        private Transform trans;

        private GlobalEnum.ExplosionID explosionID;

        private Vector2 dirMove;
        private AnimationCurve speedCurve;

        private int index;
        /// <summary>
        /// t is the time inside the current animation cycle. durationAnimation is the cycle length,
        /// and maxDurationMoving is how long the bullet travels before its moving timer fires.
        /// </summary>
        private float t, durationAnimation, maxDurationMoving;
        private float speedBullet;
        /// <summary>
        /// Seconds per sprite frame, set in Init as durationAnimation / bulletDetails.Count. For
        /// example, 0.6 s over 3 frames gives 0.2 s.
        /// </summary>
        private float div;
        private bool isPlay;
        private bool isSpawnExplosion;

        private float customSpeedByCurve;
        /// <summary>
        /// Counts down from maxDurationMoving. It is refilled when it expires and again in Reset.
        /// </summary>
        private float tmpMaxDurationMoving;

        private Vector3 spawnPosition;

        private CharacterIDEnum.CharacterType spawnBy;

        /// <summary>
        /// Layers whose triggers count as a hit. The list is rebuilt on every Init.
        /// </summary>
        private List<int> ListLayerCanBeHit;

        private CircleCollider2D _collider;

        private Material defaultMaterial;

        /// <summary>
        /// Only the first qualifying trigger is handled, because OnTriggerEnter2D requires this to
        /// be 0.
        /// </summary>
        private int counterHit;

        public void SetController(BulletPoolingController c)
        {
            controller = c;
            trans = transform;
            render = GetComponent<SpriteRenderer>();
            _collider = GetComponent<CircleCollider2D>();
        }
        /// <summary>
        /// A call made while the bullet is active is ignored, so a bullet must be Reset before it
        /// can be launched again.
        /// </summary>
        public void Init(CharacterIDEnum.CharacterType _spawnBy, BulletData _data, Vector3 _spawnPos, GlobalEnum.Direction dir, Vector2 freeDir, bool colliderActived)
        {
            if (isPlay)
            {
                return;
            }

            counterHit = 0;

            t = 0;
            index = 0;
            isSpawnExplosion = false;

            // Rotation is cleared first so that a free-direction launch does not inherit the
            // previous rotation.
            render.transform.rotation = Quaternion.Euler(0, 0, 0);

            data = _data;

            _collider.radius = data.colliderSize;

            if (defaultMaterial == null)
            {
                // The renderer's first material is captured once, before any custom material
                // replaces it.
                defaultMaterial = render.material;
            }

            if (data.isCustomMaterial)
            {
                render.material = data.customMaterial;
            }

            //rendering sorting
            if (data.isUseCustomSorting)
            {
                render.sortingOrder = data.customSortingOrder;
                render.sortingLayerName = data.customSortingLayer;
            }
            else
            {
                render.sortingLayerName = "Default";
                render.sortingOrder = 0;
            }

            float _speed = data.speedBullet;
            // A non-zero randomSpeedBullet is read as a (min, max) range for a per-launch speed. A
            // zero vector means the fixed speedBullet is used.
            if (data.randomSpeedBullet != Vector2.zero)
            {
                _speed = Random.Range(data.randomSpeedBullet.x, data.randomSpeedBullet.y);
            }
            speedBullet = _speed;
            customSpeedByCurve = _speed;
            durationAnimation = data.durationAnimation;
            maxDurationMoving = data.maxDurationMoving;
            speedCurve = data.speedProjectileCurve;

            explosionID = data.explosionID;

            tmpMaxDurationMoving = maxDurationMoving;
            div = durationAnimation / data.bulletDetails.Count;
            _collider.enabled = colliderActived;


            // Default and obstacle layers can always be hit. A player's bullet can also hit
            // enemies, and an enemy's bullet can also hit the main character. Any other shooter
            // gets no character layer and is recorded as NONE.
            ListLayerCanBeHit = new List<int>();
            ListLayerCanBeHit.Add(LayerMask.NameToLayer(StaticText.LAYER_DEFAULT));
            ListLayerCanBeHit.Add(LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES));
            if (_spawnBy == CharacterIDEnum.CharacterType.PLAYER)
            {
                ListLayerCanBeHit.Add(LayerMask.NameToLayer(StaticText.LAYER_ENEMY));
                spawnBy = _spawnBy;
            }
            else if (_spawnBy == CharacterIDEnum.CharacterType.ENEMY)
            {
                ListLayerCanBeHit.Add(LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER));
                spawnBy = _spawnBy;
            }
            else
            {
                spawnBy = CharacterIDEnum.CharacterType.NONE;
            }

            // A non-zero free direction takes priority. It leaves the sprite unrotated and keeps
            // the previous offset.
            if(freeDir != Vector2.zero)
            {
                dirMove = freeDir;
            }
            else
            {
                switch (dir)
                {
                    case GlobalEnum.Direction.Top:
                        {
                            offset = data.offsetPositionTop;
                            dirMove = new Vector2(0, 1);
                            render.transform.rotation = Quaternion.Euler(0, 0, 270);
                        }
                        break;
                    case GlobalEnum.Direction.Right:
                        {
                            offset = data.offsetPositionRight;
                            dirMove = new Vector2(1, 0);
                            render.transform.rotation = Quaternion.Euler(0, 0, 180);
                        }
                        break;
                    case GlobalEnum.Direction.Left:
                        {
                            offset = data.offsetPositionLeft;
                            dirMove = new Vector2(-1, 0);
                            render.transform.rotation = Quaternion.Euler(0, 0, 0);
                        }
                        break;
                    case GlobalEnum.Direction.Bottom:
                        {
                            offset = data.offsetPositionBottom;
                            dirMove = new Vector2(0, -1);
                            render.transform.rotation = Quaternion.Euler(0, 0, 90);
                        }
                        break;
                    default:
                        break;
                }
            }

            spawnPosition = _spawnPos + offset;
            trans.position = spawnPosition;
            gameObject.SetActive(true);
            isPlay = true;
        }

        /// <summary>
        /// The pooling side calls this every frame. It does nothing until Init has set isPlay.
        /// </summary>
        public void UPDATE()
        {
            if (!isPlay) return;
            t += Time.deltaTime;
            // The curve is sampled at (t + div * index) / maxDurationMoving and scaled by the
            // launch speed. For example, t = 0.1, div = 0.2, index = 1 and maxDurationMoving = 1
            // give Evaluate(0.3) * speedBullet.
            customSpeedByCurve = speedCurve.Evaluate((t + div * index) / maxDurationMoving) * speedBullet;
            if (t < durationAnimation - 0.001f)
            {
                // index is the next frame to show. Frame k is shown on the first tick where t
                // exceeds k * div. With 3 frames of 0.2 s, frames 0, 1 and 2 appear after t passes
                // 0, 0.2 and 0.4. Each frame also sets whether the collider is on and where it
                // sits.
                if (t > index * div && index != data.bulletDetails.Count)
                {
                    render.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.prefixNameSprite + data.bulletDetails[index].indexSprite.ToString());

                    if (data.bulletDetails[index].hideCollider)
                    {
                        _collider.enabled = false;
                    }
                    else
                    {
                        _collider.enabled = true;
                        _collider.offset = data.bulletDetails[index].offsetColliderAndSpawnExplosion;
                    }
                    index++;
                }
            }
            else
            {
                // At the end of a cycle, a monster spawn takes precedence over the timeout
                // explosion. The monster is spawned at the end of every cycle a looping bullet
                // completes.
                if(data.monsterID != MonsterID.NONE)
                {
                    BattleController.Instance.enemyPoolingController.SpawnByPos(data.monsterID, trans.position);
                }
                else if (explosionID != GlobalEnum.ExplosionID.NONE && data.isSpawnExplosionAfterTimeOut && !isSpawnExplosion)
                {
                    // The flag makes the timeout explosion happen at most once per launch, even
                    // for looping bullets.
                    isSpawnExplosion = true;
                    // index - 1 is the frame last shown, so the explosion uses that frame's
                    // offset.
                    BattleController.Instance.explosionPoolingController.SpawnExplosion(spawnBy, explosionID, gameObject.transform.position + (Vector3)data.bulletDetails[index-1].offsetColliderAndSpawnExplosion);

                    if (data.explosionID_shadow != GlobalEnum.ExplosionID.NONE)
                    {
                        BattleController.Instance.explosionPoolingController.SpawnExplosion(spawnBy, data.explosionID_shadow, gameObject.transform.position + (Vector3)data.bulletDetails[index - 1].offsetColliderAndSpawnExplosion);
                    }
                }

                // A non-looping bullet returns to the pool here. Clearing t and index afterwards
                // restarts the cycle for a looping one.
                if (!data.isLooping)
                {
                    Reset();
                }
                t = 0;
                index = 0;
            }

            // The moving timer runs independently of the animation cycle.
            tmpMaxDurationMoving -= Time.deltaTime;
            if (tmpMaxDurationMoving > 0)
            {
                Move(dirMove.x, dirMove.y);
            }
            else
            {
                // When moving time expires, the explosion is not guarded by isSpawnExplosion. A
                // looping bullet therefore explodes here every time the timer refills.
                tmpMaxDurationMoving = maxDurationMoving;
                if (explosionID != GlobalEnum.ExplosionID.NONE)
                {
                    // Mathf.Max keeps the frame lookup at 0 when no frame has been shown yet in
                    // this cycle.
                    BattleController.Instance.explosionPoolingController.SpawnExplosion(spawnBy, explosionID, gameObject.transform.position + (Vector3)data.bulletDetails[Mathf.Max(index - 1, 0)].offsetColliderAndSpawnExplosion);
                }
                if (data.explosionID_shadow != GlobalEnum.ExplosionID.NONE)
                {
                    BattleController.Instance.explosionPoolingController.SpawnExplosion(spawnBy, data.explosionID_shadow, gameObject.transform.position + (Vector3)data.bulletDetails[Mathf.Max(index - 1, 0)].offsetColliderAndSpawnExplosion);
                }
                if (!data.isLooping)
                {
                    Reset();
                }
            }
        }

        private void Move(float _x, float _y)
        {
            // Both axes advance by direction times the current curve speed times the frame time,
            // so a longer direction vector moves the bullet faster.
            float moveX = gameObject.transform.localPosition.x + _x * ((customSpeedByCurve) * Time.deltaTime);
            float moveY = gameObject.transform.localPosition.y + _y * ((customSpeedByCurve) * Time.deltaTime);
            // z is kept at y / 10, so the depth follows the vertical position.
            float moveZ = moveY / 10;
            gameObject.transform.localPosition = new Vector3(moveX, moveY, moveZ);
        }


        /// <summary>
        /// Returns the bullet to the pool. It disables collision, clears the timers and flags,
        /// parks the bullet at the origin, deactivates it and notifies the controller.
        /// </summary>
        public void Reset()
        {
            _collider.enabled = false;
            isPlay = false;
            t = 0;
            index = 0;
            trans.position = Vector3.zero;
            tmpMaxDurationMoving = maxDurationMoving;
            isSpawnExplosion = false;
            gameObject.SetActive(false);
            if (controller != null)
            {
                controller.ResetUnusedObject(this);
            }
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            for (int i = 0; i < ListLayerCanBeHit.Count; i++)
            {
                // Only a layer in ListLayerCanBeHit counts, and only when it is the first hit.
                if (col.gameObject.layer == ListLayerCanBeHit[i] && counterHit == 0)
                {
                    // Obstacles are ignored while index is below 3, meaning during the first three
                    // animation frames.
                    if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES) && index < 3)
                    {
                        return;
                    }

                    counterHit++;

                    if (explosionID != GlobalEnum.ExplosionID.NONE && !isSpawnExplosion)
                    {
                        isSpawnExplosion = true;

                        Vector3 offsetExplosion = Vector3.zero;
                        // Here index is the next frame to be shown. When it is past the last
                        // frame, no offset is added.
                        if (data.bulletDetails.Count > index)
                        {
                            offsetExplosion = (data.bulletDetails[index] == null) ? Vector3.zero : (Vector3)data.bulletDetails[index].offsetColliderAndSpawnExplosion;
                        }

                        string layerName = LayerMask.LayerToName(col.gameObject.layer);
                        Vector3 hitPos = gameObject.transform.position;
                        // When the main character is hit, the explosion is centred on the player
                        // rather than on the bullet.
                        if(layerName == StaticText.LAYER_MAIN_CHARACTER)
                        {
                            hitPos = PlayerCharacter.Instance.POSITION;
                        }
                        BattleController.Instance.explosionPoolingController.SpawnExplosion(spawnBy, explosionID, hitPos + offsetExplosion);

                        if (data.explosionID_shadow != GlobalEnum.ExplosionID.NONE)
                        {
                            BattleController.Instance.explosionPoolingController.SpawnExplosion(spawnBy, data.explosionID_shadow, hitPos + (Vector3)data.bulletDetails[Mathf.Max(index - 1, 0)].offsetColliderAndSpawnExplosion);
                        }
                    }

                    // Any counted hit ends the bullet, whether or not an explosion was spawned.
                    Reset();
                }
            }
        }
    }
}
