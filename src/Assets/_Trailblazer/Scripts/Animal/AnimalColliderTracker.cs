/*
 * Counts main-character colliders overlapping this trigger and keeps isCollide true while any
 * remain. INIT must run first, since enters are ignored until an animal is set.
 */
using UnityEngine;

public class AnimalColliderTracker : MonoBehaviour
{
    public bool isCollide;

    private AnimalSimple animal;
    private int collideCount;

    public void INIT(AnimalSimple _animal)
    {
        animal = _animal;
        collideCount = 0;
        isCollide = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (animal == null || other.gameObject.layer != LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER))
        {
            return;
        }

        collideCount++;
        isCollide = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Exits are counted even without an animal; the clamp at zero keeps the count from going
        // negative.
        if (other.gameObject.layer != LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER))
        {
            return;
        }

        collideCount = Mathf.Max(0, collideCount - 1);
        isCollide = collideCount > 0;
    }
}
