/*
 * A grid button that shows one palette color as a swatch, with a selection frame and a lock
 * overlay toggled through its properties.
 */
using UnityEngine;

public class ColorButton : ChemistCustomButton
{
    public Color colorID;

    [SerializeField] tk2dBaseSprite colorBoxSprite;
    [SerializeField] GameObject colorSelectedFrame;
    [SerializeField] GameObject colorLockedSprite;
    bool _isLocked;

    public void SetColor(Color _color, bool _lock = false)
    {
        colorID   = _color;
        // Alpha is forced to 1, so the swatch is opaque whatever alpha the palette entry holds.
        colorID.a = 1;

        colorBoxSprite.color = colorID;
        isLocked = _lock;
    }

    public bool setSelectedFrame
    {
        set
        {
            colorSelectedFrame.SetActive(value);
        }
    }

    public bool isLocked
    {
        get
        {
            return _isLocked;
        }
        set
        {
            colorLockedSprite.SetActive(value);
            _isLocked = value;
        }
    }
}
