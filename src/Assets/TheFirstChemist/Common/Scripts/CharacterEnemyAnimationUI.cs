/*
 * Loops a sprite-name sequence for one facing on a UI sprite renderer. It is driven by unscaled
 * time, so it keeps running while the time scale is zero. UI_PlayAnimation loads the three lists
 * and the duration and starts playback. UPDATE then shows frame i once the elapsed time reaches i
 * × (duration / frame count), and restarts after the duration.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;

public class CharacterEnemyAnimationUI : MonoBehaviour, IUpdate
{
    public SpriteRenderer render;
    [Header("Setting Sprites")]
    public List<string> AnimationTop;
    public List<string> AnimationRightLeft;
    public List<string> AnimationDown;
    private List<string> currentSprites;
    private GlobalEnum.Direction currentDirection;
    private int index;
    private float t;
    private float div;
    private float duration;
    private bool isPlay;

    public void UI_PlayAnimation(MonsterEnum.MonsterID id, GlobalEnum.Direction direction, AIAnimation aianim)
    {
        index = 0;
        t = 0f;
        AnimationTop = aianim.AnimationTop;
        AnimationRightLeft = aianim.AnimationRightLeft;
        AnimationDown = aianim.AnimationDown;
        currentDirection = direction;
        duration = aianim.duration;

        SetCurrentData();

        // Time per frame: a duration of 0.6 with 3 sprites gives 0.2, so the frames appear at 0,
        // 0.2 and 0.4.
        div = duration / currentSprites.Count;
        isPlay = true;
    }

    public void UPDATE()
    {
        if (!isPlay)
        {
            return;
        }

        t += Time.unscaledDeltaTime;

        if (t <= duration)
        {
            if (t >= index * div)
            {
                if (index != currentSprites.Count)
                {
                    SetCurrentData();
                    render.sprite = ChemistTextureAtlasManager.GET_SPRITE(currentSprites[index]);
                    index++;
                }
            }
        }
        else
        {
            index = 0;
            t = 0f;
        }
    }

    /// <summary>
    /// Left and Right share one list. A direction not listed keeps whatever list was selected
    /// before.
    /// </summary>
    protected void SetCurrentData()
    {
        switch (currentDirection)
        {
            case GlobalEnum.Direction.Top:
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
            case GlobalEnum.Direction.Bottom:
                if (currentSprites != AnimationDown)
                {
                    currentSprites = AnimationDown;
                }
                break;
            default:
                break;
        }
    }
}
