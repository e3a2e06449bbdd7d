/*
 * Fade-in spawn: Setup makes the enemy transparent, enables its collider, raises its sorting
 * order, picks a random heading and shows the shadow for non-flying enemies. Run drifts along that
 * heading while alpha climbs, and Reset sets full alpha.
 */
using GlobalEnum;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenuAttribute(menuName = StaticText.BATTLE_AI_ACTION + "Spawn Night", fileName = StaticText.ASSET_AI_ACTION + "SpawnNight_")]
    public class AIActionSpawnNight : AIAction
    {
        private float t = 0;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            t = 0;
            enemy.enemyAnimation.SetAlpha(0f);
            enemy.SetCollider(true);
            enemy.enemyAnimation.GetRenderMain.sortingOrder = (int)SortingOrder.Sorting50;
            dir = FungsiJagat.GetRandomVectorDir();
            if (!enemy.Shadow.gameObject.activeSelf && enemy.EnemyCategory != MonsterEnum.MonsterCategory.FLYING)
            {
                enemy.Shadow.gameObject.SetActive(true);
            }
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            t += Time.deltaTime;
            // Alpha grows linearly with t over durationAnimation: with 2 s, alpha is 0.25 after
            // 0.5 s; nothing here caps it past the duration.
            enemy.enemyAnimation.SetAlpha(t/ durationAnimation);
            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            t = 0;
            enemy.enemyAnimation.SetAlpha(1f);
        }
    }
}
