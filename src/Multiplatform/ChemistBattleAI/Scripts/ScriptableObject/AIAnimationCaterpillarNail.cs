/*
 * AIAnimation asset for the caterpillar nail. When the frame index changes, it chooses the sprite
 * list from the nail's facing and sets that frame on the renderer. The Init and Run order matters,
 * because Init's -1 index makes the first Run always draw.
 */
using UnityEngine;
using ChemistBattleAI;

[CreateAssetMenu(menuName = "Battle/AI Animation Caterpillar Nail", fileName = "AI_Animation_Caterpillar_")]
public class AIAnimationCaterpillarNail : AIAnimation
{
    private int currentIndex;
    public override void Init(Enemy _enemy)
    {
        base.Init(_enemy);
        currentIndex = -1;
    }
    /// <summary>
    /// The direction is refreshed only when the index changes, so a turn with the same index shows
    /// nothing new until the next index.
    /// </summary>
    public void Run(CaterpillarNail nail, SpriteRenderer render, int index)
    {
        if (currentIndex != index)
        {
            currentIndex = index;
            GetDirection(nail);
            // Any exception from the atlas lookup or an out-of-range index is caught, and the old
            // sprite stays.
            try
            {
                render.sprite = ChemistTextureAtlasManager.GET_SPRITE(currentSprites[currentIndex]);
            }
            catch (System.Exception)
            {

            }
        }
    }
    /// <summary>
    /// Top, Right/Left and Bottom choose their own lists, with Left and Right sharing one. Any
    /// other direction keeps the current list.
    /// </summary>
    protected void GetDirection(CaterpillarNail nail)
    {
        if (currentDirection != nail.direction)
        {
            currentDirection = nail.direction;
        }
        switch (currentDirection)
        {
            case GlobalEnum.Direction.Top:
                if (currentSprites != AnimationTop)
                    currentSprites = AnimationTop;
                break;
            case GlobalEnum.Direction.Right:
            case GlobalEnum.Direction.Left:
                if (currentSprites != AnimationRightLeft)
                    currentSprites = AnimationRightLeft;
                break;
            case GlobalEnum.Direction.Bottom:
                if (currentSprites != AnimationDown)
                    currentSprites = AnimationDown;
                break;
        }
    }

    public override void Reset()
    {
        base.Reset();
    }
}
