/*
 * Draws a tinted copy of the character's sprite over it for hit and charge effects. IsActive turns
 * the overlay on or off and picks the hit or charge color. UPDATE copies the main renderer's
 * current sprite and flip, so it must run again whenever the main sprite changes to keep the
 * overlay in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterOverlay : MonoBehaviour
{
    [SerializeField] private SpriteRenderer mainRenderer;
    [SerializeField] private SpriteRenderer overlayRenderer;
    [SerializeField] private Color colorHit = Color.white;
    [SerializeField] private Color colorCharge = Color.red;

    private bool isActive;
    private bool isCharge;
    private List<Color> chargeColors = new List<Color>();
    /// <summary>
    /// Starts at -1 so the first ColorCharge assignment picks index 0.
    /// </summary>
    private int chargeColorIndex = -1;

    public void IsActive(bool _isActive = true, bool _isCharge = false)
    {
        isActive = _isActive;
        isCharge = _isCharge;

        if (overlayRenderer == null)
        {
            return;
        }

        overlayRenderer.color = isCharge ? colorCharge : colorHit;
        overlayRenderer.enabled = isActive;

        if (isActive)
        {
            UPDATE();
        }
    }

    public void UPDATE()
    {
        if (!isActive || overlayRenderer == null || mainRenderer == null)
        {
            return;
        }

        overlayRenderer.sprite = mainRenderer.sprite;
        overlayRenderer.flipX = mainRenderer.flipX;
    }

    public List<Color> ColorCharge
    {
        get { return chargeColors; }
        set
        {
            chargeColors = value;
            if (chargeColors != null && chargeColors.Count > 0)
            {
                // Each assignment moves to the next color and wraps around, even when the same
                // list is assigned again. With 3 colors the index runs 0, 1, 2, 0 across
                // successive sets.
                chargeColorIndex = (chargeColorIndex + 1) % chargeColors.Count;
                colorCharge = chargeColors[chargeColorIndex];
            }
            // Repaints at once only while a charge overlay is showing; otherwise the new color
            // takes effect at the next IsActive call.
            if (isActive && isCharge && overlayRenderer != null)
            {
                overlayRenderer.color = colorCharge;
            }
        }
    }
}
