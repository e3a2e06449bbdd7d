/*
 * Sets up the butterfly without a shadow, with a small collider, a fixed renderer depth of -3.11,
 * a 1-second reversal time and no tracker. Apart from its debug switch, its update and animation
 * end follow the base class unchanged.
 */
using ChemistBattleAI;
using UnityEngine;

public class Animal_Butterfly : AnimalSimple
{
    protected override void SETUP()
    {
        base.SETUP();

        durReverse = 1f;
        moveSpeed = 20f;
        shadow.gameObject.SetActive(false);

        animalCollider.col.radius = 4f;

        offsetRenderer = new Vector3(
            mainRenderer.transform.localPosition.x,
            mainRenderer.transform.localPosition.y,
            -3.11f);
        mainRenderer.transform.localPosition = offsetRenderer;

        animalColliderTracker.gameObject.SetActive(false);
    }
    public override void UPDATE()
    {
        // The debug flag skips both movement and animation for every butterfly.
        if (controller.debug_disable_butterfly) return;

        base.UPDATE();
    }

    protected override void END_ANIMATION()
    {
        /// ALWAYS PUT THIS METHOD
        base.END_ANIMATION();
        /// ALWAYS PUT THIS METHOD
    }
}
