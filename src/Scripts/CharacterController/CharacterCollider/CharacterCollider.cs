/*
 * Moves a hit box with the player and fits it to each animation frame, then applies the hits it
 * lands on enemies and resources. Each frame, the caller passes the direction, frame index and
 * sprite setting to IsShowCollider. A matching ColliderSettings entry resizes and offsets the box;
 * with no match, ResetCollider turns the box off. Trigger contacts go to TriggeredEnemy or
 * TriggeredResources, which ask BattleCalculator for the outcome. Each target is recorded in a
 * per-swing list so it is struck once per swing, and stamina is spent at most once until the
 * animation changes or FinishedAnimation runs.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;

namespace CharacterChemist
{
    public class CharacterCollider : MonoBehaviour
    {
        /// <summary>
        /// The one hit box this component drives; it is enabled and sized only on frames that have
        /// a matching collider entry.
        /// </summary>
        [SerializeField] private BoxCollider2D colliderHit;
        /// <summary>
        /// If left unassigned in the inspector, Start fills it from World.GET_PLAYER.
        /// </summary>
        [SerializeField] private PlayerCharacter player;
        
        [Header("Knock back")]
        public float knockBackEnemy = 2;
        public float knockBackResources = 1;
        
        /// <summary>
        /// Offset handed to HitAndApplyDamage and to the ineffective-impact particle spawn.
        /// </summary>
        private Vector3 offsetSpawn = new Vector3(0, 0, -100);
        
        /// <summary>
        /// Targets already struck in the current swing; frame 0 clears them so a repeated attack
        /// can hit the same target again.
        /// </summary>
        private List<Enemy> listEnemyHitted;
        private List<ResourcesObject> listResourcesHitted;
        
        /// <summary>
        /// Setting of the animation in progress; IsShowCollider compares its typeAnimation to spot
        /// an animation change.
        /// </summary>
        private SpriteDataSettingsDetail curSetting;
        
        /// <summary>
        /// Set once stamina has been spent for the current animation; it gates CheckStamina.
        /// </summary>
        private bool isHasHit;

        public void Start()
        {
            if (player == null)
            {
                player = World.GET_PLAYER.GetComponent<PlayerCharacter>();
            }

            // Gives the player a reference back to this component.
            player.characterCollider = this;
            listEnemyHitted = new List<Enemy>();
            listResourcesHitted = new List<ResourcesObject>();
            curSetting = null;
        }

        private void Update()
        {
            // Keeps the box on the player every frame, so collider offsets stay relative to the
            // player.
            transform.position = player.transform.position;
        }

        public void IsShowCollider(GlobalEnum.Direction dir, int frame, SpriteDataSettingsDetail selectedSetting)
        {
            // A new animation type, or a null on either side, restarts the stamina gate, so the
            // first contact of the new animation spends stamina again.
            if (curSetting == null || selectedSetting == null || curSetting.typeAnimation != selectedSetting.typeAnimation)
            {
                curSetting = selectedSetting;
                isHasHit = false;
            }
            
            // Frame 0 marks the start of a swing.
            if (frame == 0)
            {
                if (listEnemyHitted != null && listEnemyHitted.Count > 0)
                {
                    listEnemyHitted.Clear();
                }

                if (listResourcesHitted != null && listResourcesHitted.Count > 0)
                {
                    listResourcesHitted.Clear();
                }
            }

            // Returns before ResetCollider, so here the box keeps whatever state it had last.
            if (colliderHit == null || selectedSetting == null || selectedSetting.spriteCollider == null)
            {
                return;
            }
            
            // The first entry whose index equals the frame and whose direction fits wins, and the
            // method returns.
            for (int i = 0; i < selectedSetting.spriteCollider.listColliderSetting.Count; i++)
            {
                if (frame == selectedSetting.spriteCollider.listColliderSetting[i].index)
                {
                    // Left and Right entries accept either horizontal facing; Top and Bottom need
                    // an exact match. For example, dir Right matches an entry authored as Left.
                    if (dir == GlobalEnum.Direction.Right &&
                        selectedSetting.spriteCollider.listColliderSetting[i].direction == GlobalEnum.Direction.Left ||
                        dir == GlobalEnum.Direction.Left &&
                        selectedSetting.spriteCollider.listColliderSetting[i].direction == GlobalEnum.Direction.Right ||
                        dir == selectedSetting.spriteCollider.listColliderSetting[i].direction)
                    {
                        if (!colliderHit.enabled)
                        {
                            colliderHit.enabled = true;
                        }

                        var cSetting = selectedSetting.spriteCollider.listColliderSetting[i];
                        
                        colliderHit.size = cSetting.size;
                        // Facing Right mirrors the x offset, so an entry offset of (0.5, 0.2)
                        // becomes (-0.5, 0.2).
                        colliderHit.offset = dir == GlobalEnum.Direction.Right ? new Vector2(-cSetting.offset.x, cSetting.offset.y) : cSetting.offset;
                        return;
                    }
                }
            }
            
            // No entry covers this frame and direction, so the box is turned off.
            ResetCollider();
        }
        
        private void OnTriggerEnter2D(Collider2D col)
        {
            // The MainCharacter component is looked up on the hit object, then its parent, then
            // its grandparent, and cast to Enemy.
            if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_ENEMY))
            {
                Enemy enemy = new Enemy();
                if (col.gameObject.GetComponent<MainCharacter>() != null)
                {
                    enemy =  (Enemy) col.gameObject.GetComponent<MainCharacter>();
                }
                else if (col.transform.parent.GetComponent<MainCharacter>() != null)
                {
                    enemy =  (Enemy) col.transform.parent.GetComponent<MainCharacter>();
                }
                else if (col.transform.parent.parent.GetComponent<MainCharacter>() != null)
                {
                    enemy =  (Enemy) col.transform.parent.parent.GetComponent<MainCharacter>();
                }
                
                // Only an enemy that can be hit gets damage, vibration and the battle music cue.
                if (enemy.IsCanBeHit)
                {
                    TriggeredEnemy(enemy);
                    VibrationManager.Instance.PlayVibration(0.3f, 0.3f, 0.3f);
                    Chemist_BGM.PLAY_BATTLE_FIGHTING();
                }
            }
            else if (col.gameObject.GetComponent<ResourcesObject>() != null)
            {
                TriggeredResources(col.gameObject.GetComponent<ResourcesObject>());
            }
        }

        // use stamina, only one stamina per collider
        private void CheckStamina()
        {
            // Later calls in the same animation do nothing, whether or not stamina was actually
            // used.
            if (!isHasHit)
            {
                isHasHit = true;
                if (!player.characterStatus.isEmptyStamina)
                {
                    player.characterStatus.UseTools();
                }
            }
        }
        
        private void TriggeredEnemy(Enemy _enemy)
        {
            int damageResult = 0;
            bool isKill = false;
            Vector3 npcPosition = _enemy.gameObject.transform.position; ;

            if (_enemy.SHIELD != null)
            {
                if (_enemy.SHIELD.isShield)
                {
                    UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.SHIELD);
                }
                else
                {
                    UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.ARMOR);
                }
            }
            // When the AI has a next logic and is invisible, the calculator is skipped and isKill
            // stays false. That sends a live enemy into the ineffective branch below.
            if (_enemy.battleAI.CurrentAILogic.NextLogic == null || !_enemy.battleAI.CurrentAILogic.IsInvisible)
            {
                BattleCalculator.Calculator(CharacterIDEnum.CharacterType.ENEMY, player, _enemy, out isKill,
                    out damageResult);
            }
            
            // A kill result applies damage once per swing; a repeat contact with an enemy already
            // in the list does nothing.
            if (isKill && !listEnemyHitted.Contains(_enemy) && !_enemy.IS_DIED)
            {
                // useStamina
                CheckStamina();
                
                listEnemyHitted.Add(_enemy);
                _enemy.HitAndApplyDamage(player, damageResult, offsetSpawn);
            }
            else
            {
                if (!isKill && !_enemy.IS_DIED)
                {
                    // A failed hit shows an ineffective impact particle at the enemy and knocks
                    // the player back from the enemy's position.
                    BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_Impact_Ineffective,
                        npcPosition,
                        offsetSpawn, Vector3.zero, 22);
                    player.KnockBack(knockBackEnemy, _enemy.POSITION, player.POSITION);
                }
            }
        }

        private void TriggeredResources(ResourcesObject _resources)
        {
            int damageResult = 0;
            bool isHit = false;
            Vector3 resPosition = _resources.gameObject.transform.position;

            // Vibration strength depends on the resource type; any other type gets no vibration.
            switch (_resources.SelectedResourcesType)
            {                    
                case ResourcesEnum.ResourcesType.PLANT:                   
                    VibrationManager.Instance.PlayVibration(0.1f, 0.1f, 0.3f); 
                    break; 
                case ResourcesEnum.ResourcesType.ROCK:
                    VibrationManager.Instance.PlayVibration(0.3f, 0.1f, 0.3f);
                    break;
                case ResourcesEnum.ResourcesType.TREE:
                    VibrationManager.Instance.PlayVibration(0.6f, 0.4f, 0.3f); 
                    break;
            }            

            // The calculator runs even for dead resources; its result is only used if the checks
            // below pass.
            BattleCalculator.Calculator(CharacterIDEnum.CharacterType.RESOURCES, player, _resources, out isHit, out damageResult);
            // Dead resources are ignored, except trees.
            if (!_resources.IsDied || _resources.SelectedResourcesType == ResourcesEnum.ResourcesType.TREE)
            {
                if (!listResourcesHitted.Contains(_resources))
                {
                    // useStamina
                    CheckStamina();
                    
                    // A dead tree goes down the miss path: it is recorded for the swing and
                    // receives zero damage.
                    if (_resources.SelectedResourcesType == ResourcesEnum.ResourcesType.TREE && _resources.IsDied)
                    {
                        isHit = false;
                    }
                    
                    if (isHit)
                    {
                        listResourcesHitted.Add(_resources);
                        // The calculator's damage is passed negated.
                        _resources.HitAndApplyDamage(player, -damageResult);
                    }
                    else
                    {
                        listResourcesHitted.Add(_resources);
                        // Only rocks knock the player back on a miss.
                        if (_resources.SelectedResourcesType == ResourcesEnum.ResourcesType.ROCK)
                        {
                            player.KnockBack(knockBackResources, resPosition, player.POSITION);
                        }
                        _resources.HitAndApplyDamage(player, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes size and offset and turns the box off; if the box is already off, it is left as
        /// it is.
        /// </summary>
        public void ResetCollider()
        {
            if (colliderHit == null)
            {
                return;
            }
            
            if (colliderHit.enabled)
            {
                colliderHit.size = Vector2.zero;
                colliderHit.offset = Vector2.zero;
                colliderHit.enabled = false;
            }
        }

        /// <summary>
        /// Clearing curSetting makes the next IsShowCollider treat its setting as a new animation,
        /// and stamina can be spent again.
        /// </summary>
        public void FinishedAnimation()
        {
            curSetting = null;
            isHasHit = false;
        }
    }
}
