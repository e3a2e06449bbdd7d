/*
 * A pooled area effect. Init picks a material, optionally shakes the camera, builds the list of
 * layers the effect can hit, places the effect with a depth derived from y, and plays a sound.
 * UPDATE steps through the animation frames: each frame resizes or disables the circle collider,
 * and one chosen frame can spawn a mark once. The effect resets itself at the end and does not
 * loop. Triggers apply knockback and a status to each MainCharacter at most once per lifetime.
 * Hits are tracked in restictMultipleCollide, which Reset clears.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System;

namespace ChemistBattleAI
{
    public class ExplosionObject : MonoBehaviour, IUpdate
    {
        /// <summary>
        /// These materials are assigned in the inspector. Init prefers the custom material, then
        /// the non-silhouette one, then the default.
        /// </summary>
        [Header("Material")]
        public Material defaultMaterial;
        public Material customMaterial;
        public Material nonSilMaterial;

        private ExplosionPoolingController controller;
        private ExplosionData data;

        private GlobalEnum.ExplosionType explosionType;
        private SpriteRenderer render;
        private BaseStatus status;
        private CircleCollider2D _collider;

        private Transform trans;

        private Vector2 dirMove;

        private int index;
        private float t, durationAnimation;
        /// <summary>
        /// Seconds per frame: durationAnimation / explosionDetails.Count.
        /// </summary>
        private float div;
        private bool isPlay;
        /// <summary>
        /// Ensures the mark from data.markID is spawned at most once per play.
        /// </summary>
        private bool markHasSpawned;

        private List<int> ListLayerCollider;

        private Vector3 spawnPosition;

        //prevent spawn collider for multiple target
        private List<MainCharacter> restictMultipleCollide;

        public void SetController(ExplosionPoolingController c)
        {
            controller = c;
        }
        public void Init(CharacterIDEnum.CharacterType charType, ExplosionData _data, Vector3 _spawnPos)
        {
            // Init is ignored while the effect is playing, so Reset must come first.
            if (isPlay)
            {
                return;
            }

            // Components are fetched on every Init rather than in SetController.
            trans = transform;
            render =  GetComponent<SpriteRenderer>();
            _collider = GetComponent<CircleCollider2D>();

            t = 0;
            index = 0;
            data = _data;

            explosionType = data.explosionType;
            status = data.status;


            durationAnimation = data.durationAnimation;
            div = durationAnimation / data.explosionDetails.Count;
            markHasSpawned = false;


            //material
            render.color = data.color;
            if (data.useCustomMat)
            {
                render.material = customMaterial;


            }
            else if (data.useNonSiltMat)
            {
                render.material = nonSilMaterial;
            }
            else
            {
                render.material = defaultMaterial;
            }

            // The camera shakes unless the data hides it, and only when a GameCamera instance
            // exists.
            if (!_data.hideShake)
            {
                if(GameCamera.Instance != null)
                GameCamera.Instance.ShakeCamera(0.2f, 1.2f);
            }


            restictMultipleCollide = new List<MainCharacter>();
            //custom layers that can be hit
            ListLayerCollider = new List<int>();
            // Obstacles can always be hit. The player side adds the enemy layer, the enemy side
            // adds the main-character layer, and any other side adds nothing.
            ListLayerCollider.Add(LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES));

            if (charType == CharacterIDEnum.CharacterType.PLAYER)
            {
                ListLayerCollider.Add(LayerMask.NameToLayer(StaticText.LAYER_ENEMY));
            }
            else if (charType == CharacterIDEnum.CharacterType.ENEMY)
            {
                ListLayerCollider.Add(LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER));
            }

            // z is recomputed from the offset y and then shifted by the offset's z. For example, a
            // spawn y of 50 with an offset of (0, 10, -1) gives y = 60 and z = 6 - 1 = 5.
            spawnPosition = _spawnPos + data.offsetPosition;

            float moveZ = spawnPosition.y / 10;
            spawnPosition.z = moveZ + data.offsetPosition.z;
            trans.position = spawnPosition;

            gameObject.SetActive(true);
            isPlay = true;


            // The sound is attached to the player's object, not to the explosion, and is skipped
            // when there is no player or no sound ID.
            if (PlayerCharacter.Instance != null &&  _data.sfxID != AudioEnum.SFXID.NONE)
            {
                Chemist_SFX.PLAY_SFX_ATTACHED(_data.sfxID, PlayerCharacter.Instance.gameObject);
            }
        }

        public void UPDATE()
        {
            if (!isPlay) return;
            t += Time.deltaTime;
            if (t < durationAnimation - 0.001f)
            {
                // Frame k appears once t passes k * div. The collider is active only on frames
                // with a positive radius.
                if (t > index * div && index != data.explosionDetails.Count)
                {
                    if (data.explosionDetails[index].radiusCollider > 0)
                    {
                        _collider.enabled = true;
                    }
                    else
                    {
                        _collider.enabled = false;
                    }

                    render.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.prefixNameSprite + data.explosionDetails[index].indexSprite.ToString());

                    _collider.radius = data.explosionDetails[index].radiusCollider;
                    _collider.offset = data.explosionDetails[index].offsetCollider;

                    if (data.markID != GlobalEnum.MarkID.NONE && !markHasSpawned)
                    {
                        // The mark appears when the frame whose index equals markSpawnAtFrame is
                        // shown. It is placed at the spawn position plus offsetMark.
                        if (index == data.markSpawnAtFrame)
                        {
                            markHasSpawned = true;
                            BattleController.Instance.markPoolingController.SpawnMark(data.markID, spawnPosition + data.offsetMark);
                        }
                    }
                    index++;
                }
            }
            else
            {
                // When the animation ends, the effect returns to the pool.
                Reset();

                t = 0;
                index = 0;
            }


        }

        /// <summary>
        /// Resets the timers and the mark flag, forgets the characters already hit, parks the
        /// effect at the origin, deactivates it and returns it to the controller.
        /// </summary>
        public void Reset()
        {
            isPlay = false;
            t = 0;
            index = 0;
            markHasSpawned = false;
            trans.position = Vector3.zero;
            restictMultipleCollide.Clear();
            gameObject.SetActive(false);
            if (controller != null)
            {
                controller.ResetUnusedObject(this);
            }
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            for (int i = 0; i < ListLayerCollider.Count; i++)
            {
                MainCharacter mainChar = col.gameObject.GetComponent<MainCharacter>();
                
                // Only a MainCharacter on an allowed layer that has not yet been hit by this
                // explosion counts. It is recorded before any effect is applied, so repeated
                // triggers from it are ignored.
                if (col.gameObject.layer == ListLayerCollider[i] && mainChar != null && !restictMultipleCollide.Contains(mainChar))
                {
                    //hit one target
                    restictMultipleCollide.Add(mainChar);

                    if (mainChar == null) continue;


                    bool isPlayer = (mainChar is PlayerCharacter) ? true : false;

                    // Only the STATUS type does anything. For other types, the hit is recorded but
                    // has no effect.
                    switch (explosionType)
                    {
                        case GlobalEnum.ExplosionType.STATUS:
                            {
                                //apply status
                                //check if player or enemy
                                if (isPlayer)
                                {
                                    PlayerCharacter pc = ((PlayerCharacter)mainChar);
                                    // The player is skipped when their health or stamina is at
                                    // most 0, or while they are dashing. The player is already
                                    // recorded, so this explosion will not hit them later either,
                                    // and the return also ends the loop.
                                    if (mainChar.characterStatus.GetStatus.Health <= 0
                                        || mainChar.characterStatus.GetStatus.Stamina <= 0
                                        || pc.characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Dash
                                        )
                                    {
                                        return;
                                    }
                                    else
                                    {
                                        ((PlayerCharacter)mainChar).Hit(trans.position, mainChar.POSITION, data.durationKnockBack, data.powerKnockBack);
                                        // Knockback uses the explosion and player positions with
                                        // the data's duration and power, and then the explosion's
                                        // status is applied.
                                        mainChar.characterStatus.CalculateStatus(status);
                                    }
                                }
                                else
                                {
                                    ((Enemy)mainChar).Hit(trans.position, mainChar.transform.position, 1);
                                    // Enemies receive the hit with a fixed 1 as the last argument
                                    // and no knockback data, and then the status is applied.
                                    mainChar.characterStatus.CalculateStatus(status);
                                }
                            }
                            break;
                        default:
                            {

                            }
                            break;
                    }
                }
            }
        }
    }

}
