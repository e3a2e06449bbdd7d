/*
 * Sets up the cow: a 3-second reversal time, a large shadow and collider, and fixed renderer
 * depth. It moos whenever the base class has just switched by index to animation 0.
 */
using UnityEngine;

public class Animal_Cow : AnimalSimple
{
    protected override void SETUP()
    {
        base.SETUP();

        durReverse = 3f;
        moveSpeed = 20f;

        shadow.SetSize(new Vector2(1.45f, 1.1f));
        shadow.SetPosition(new Vector3(0.8f, -28, 0));

        animalCollider.col.radius = 10f;
        animalCollider.col.offset = new Vector2(0, -13f);
        offsetRenderer = new Vector3(mainRenderer.transform.localPosition.x, mainRenderer.transform.localPosition.y, -1.5f);
        mainRenderer.transform.localPosition = offsetRenderer;

        animalColliderTracker.gameObject.SetActive(false);
    }
    public override void UPDATE()
    {
        if (controller.debug_disable_cow) return;

        base.UPDATE();
    }

    protected override void END_ANIMATION()
    {
        base.END_ANIMATION();

        // A chained nextAnimation sets the index to -1, so only picks by index can trigger the
        // moo.
        if (tCounterLoop == 0 && selectedIndexAnimation == 0)
            Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Animal_Cow_Mooing, transform.position);
    }
}
