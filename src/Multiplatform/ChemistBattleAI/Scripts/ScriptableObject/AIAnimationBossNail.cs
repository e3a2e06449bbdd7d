/*
 * AIAnimation asset that shows one frame of the current sprite list by index, for the boss nail.
 */
using UnityEngine;
using ChemistBattleAI;

[CreateAssetMenu(menuName = "Battle/AI Animation Boss Nail", fileName = "AI_Animation_BossNail_")]
public class AIAnimationBossNail : AIAnimation
{
    /// <summary>
    /// Last frame index shown. Init sets it to -1, so the first Run always assigns a sprite.
    /// </summary>
    private int currentIndex;
    public override void Init(Enemy _enemy)
    {
        base.Init(_enemy);
        currentIndex = -1;
    }
    /// <summary>
    /// Does nothing when the index is unchanged. If the lookup or index access throws, the
    /// exception is caught and the renderer keeps its previous sprite.
    /// </summary>
    public void Run(SpriteRenderer render, int index)
    {
        if (currentIndex != index)
        {
            currentIndex = index;
            SetCurrentData();
            try
            {
                render.sprite = ChemistTextureAtlasManager.GET_SPRITE(currentSprites[currentIndex]);
            }
            catch (System.Exception)
            {

            }
        }
    }

    public override void Reset()
    {
        base.Reset();
    }
}
