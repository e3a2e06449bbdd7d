/*
 * One square of a crafting puzzle piece. Set places it at a grid column and row, marks it active
 * and tints its base, shade and stripe sprites from a per-element palette. The blocked, shadow and
 * complete setters change how it looks: dimmed, shadow shown, or overlay shown. SetOutline and
 * OutlineReadyState show and recolour its four edge outlines. ResetBlock returns it to the unused
 * state: off screen at column and row -1, full alpha and no overlay.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleBlock : MonoBehaviour
{
    /// <summary>
    /// Channels are written as 0–255 and divided by 255 because Unity Color takes floats from 0 to
    /// 1. Each element has three tones: base, shade and stripe.
    /// </summary>
    private readonly Color FIRE_BLOCK_COLOR = new Color(197f / 255f, 14f / 255f, 14f / 255f);
    private readonly Color FIRE_SHADE_COLOR = new Color(161f / 255f, 0f / 255f, 0f / 255f);
    private readonly Color FIRE_STRIPE_COLOR = new Color(255f / 255f, 100f / 255f, 100f / 255f);

    private readonly Color WATER_BLOCK_COLOR = new Color(50f / 255f, 164f / 255f, 206f / 255f);
    private readonly Color WATER_SHADE_COLOR = new Color(41f / 255f, 112f / 255f, 154f / 255f);
    private readonly Color WATER_STRIPE_COLOR = new Color(113f / 255f, 184f / 255f, 229f / 255f);

    private readonly Color WIND_BLOCK_COLOR = new Color(111f / 255f, 190f / 255f, 25f / 255f);
    private readonly Color WIND_SHADE_COLOR = new Color(72f / 255f, 142f / 255f, 22f / 255f);
    private readonly Color WIND_STRIPE_COLOR = new Color(142f / 255f, 218f / 255f, 94f / 255f);

    private readonly Color EARTH_BLOCK_COLOR = new Color(168f / 255f, 125f / 255f, 57f / 255f);
    private readonly Color EARTH_SHADE_COLOR = new Color(126f / 255f, 103f / 255f, 45f / 255f);
    private readonly Color EARTH_STRIPE_COLOR = new Color(202f / 255f, 181f / 255f, 118f / 255f);

    /// <summary>
    /// A value of -1 means the block is not placed; ResetBlock sets it.
    /// </summary>
    [HideInInspector]
    public int col;

    [HideInInspector]
    public int row;

    [SerializeField]
    private tk2dBaseSprite blockSprite;

    [SerializeField]
    private tk2dBaseSprite shadeSprite;

    [SerializeField]
    private tk2dBaseSprite shadowSprite;

    [SerializeField]
    private tk2dBaseSprite stripeSprite;

    [SerializeField]
    private tk2dBaseSprite overlaySprite;

    [SerializeField]
    private List<tk2dBaseSprite> outlineList;

    public bool isActive = false;

    /// <summary>
    /// The three-argument Color constructor gives alpha 1, so calling Set after blocked was set to
    /// true also undoes the dimming. A props value outside the four cases leaves the previous
    /// colours on the sprites.
    /// </summary>
    public void Set(int _col, int _row, ItemEnum.ItemProps _props = ItemEnum.ItemProps.FIRE)
    {
        col = _col;
        row = _row;
        isActive = true;

        switch (_props)
        {
            case ItemEnum.ItemProps.FIRE:
                blockSprite.color = FIRE_BLOCK_COLOR;
                shadeSprite.color = FIRE_SHADE_COLOR;
                stripeSprite.color = FIRE_STRIPE_COLOR;
                break;
            case ItemEnum.ItemProps.WATER:
                blockSprite.color = WATER_BLOCK_COLOR;
                shadeSprite.color = WATER_SHADE_COLOR;
                stripeSprite.color = WATER_STRIPE_COLOR;
                break;
            case ItemEnum.ItemProps.WIND:
                blockSprite.color = WIND_BLOCK_COLOR;
                shadeSprite.color = WIND_SHADE_COLOR;
                stripeSprite.color = WIND_STRIPE_COLOR;
                break;
            case ItemEnum.ItemProps.EARTH:
                blockSprite.color = EARTH_BLOCK_COLOR;
                shadeSprite.color = EARTH_SHADE_COLOR;
                stripeSprite.color = EARTH_STRIPE_COLOR;
                break;
        }
    }

    /// <summary>
    /// Reads exactly four entries, one per outline sprite, so both lists need at least four. A
    /// value of 1 shows the outline, 0 hides it, and any other value leaves it unchanged.
    /// </summary>
    public void SetOutline(List<int> _outlineList)
    {
        for (int i = 0; i < 4; i++)
        {
            if (_outlineList[i] == 1)
            {
                outlineList[i].gameObject.SetActive(true);
            }
            else if (_outlineList[i] == 0)
            {
                outlineList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Recolours all four outlines: the default colour when the piece can be placed, red when it
    /// cannot.
    /// </summary>
    public void OutlineReadyState(bool _canPlace)
    {
        for (int i = 0; i < 4; i++)
        {
            if (_canPlace)
            {
                outlineList[i].color = StaticParameter.DEFAULT_COLOR;
            }
            else
            {
                outlineList[i].color = StaticParameter.RED_TEXT_COLOR;
            }
        }
    }

    public void ResetBlock()
    {
        col = -1;
        row = -1;
        // Each step undoes something Set or the setters changed. The shadow is shown, the block
        // moves off screen, blocked false restores alpha 1, and complete false hides the overlay.
        shadowSprite.gameObject.SetActive(true);
        this.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        blocked = false;
        complete = false;
        isActive = false;
    }

    /// <summary>
    /// This property is write-only and changes only alpha, so the element tint stays. For example,
    /// the fire base (197,14,14) keeps its colour but drops to alpha 0.3.
    /// </summary>
    public bool blocked
    {
        set
        {
            if (value)
            {
                // Color is a struct, so each sprite colour is copied, edited and then assigned
                // back; changing the copy alone would not affect the sprite.
                Color blockTmpColor = blockSprite.color;
                Color shadeTmpColor = shadeSprite.color;
                Color stripeTmpColor = stripeSprite.color;

                blockTmpColor.a = 0.3f;
                shadeTmpColor.a = 0.3f;
                stripeTmpColor.a = 0.3f;

                blockSprite.color = blockTmpColor;
                shadeSprite.color = shadeTmpColor;
                stripeSprite.color = stripeTmpColor;

            }
            else
            {
                Color blockTmpColor = blockSprite.color;
                Color shadeTmpColor = shadeSprite.color;
                Color stripeTmpColor = stripeSprite.color;

                blockTmpColor.a = 1f;
                shadeTmpColor.a = 1f;
                stripeTmpColor.a = 1f;

                blockSprite.color = blockTmpColor;
                shadeSprite.color = shadeTmpColor;
                stripeSprite.color = stripeTmpColor;


            }
        }
    }


    /// <summary>
    /// Write-only; shows or hides the shadow sprite.
    /// </summary>
    public bool shadow
    {
        set
        {
            if (value)
            {
                shadowSprite.gameObject.SetActive(true);
            }
            else
            {
                shadowSprite.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Write-only; shows or hides the overlay sprite that marks the block as complete.
    /// </summary>
    public bool complete
    {
        set
        {
            if (value)
            {
                overlaySprite.gameObject.SetActive(true);
            }
            else
            {
                overlaySprite.gameObject.SetActive(false);
            }
        }
    }
}
