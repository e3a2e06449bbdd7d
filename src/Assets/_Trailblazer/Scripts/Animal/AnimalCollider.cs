/*
 * Tracks whether this circle trigger overlaps any obstacle-layer collider by counting enters and
 * exits.
 */
using UnityEngine;

public class AnimalCollider : MonoBehaviour
{
    public CircleCollider2D col;
    public bool isCollide;

    private int collideCount;

    private void Awake()
    {
        if (col == null)
        {
            col = GetComponent<CircleCollider2D>();
        }
    }

    private void OnEnable()
    {
        // Resets on enable so counts from an earlier activation do not carry over.
        collideCount = 0;
        isCollide = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES))
        {
            return;
        }

        collideCount++;
        isCollide = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES))
        {
            return;
        }

        // The count is clamped at zero, so an exit without a counted enter cannot push it
        // negative. isCollide stays true until the last obstacle leaves.
        collideCount = Mathf.Max(0, collideCount - 1);
        isCollide = collideCount > 0;
    }
}
