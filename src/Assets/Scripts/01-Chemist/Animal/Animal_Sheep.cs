/*
 * Sets up the sheep: a 3-second reversal time, a large shadow and collider, and fixed renderer
 * depth. It bleats whenever the base class has just switched by index to animation 0.
 */
using UnityEngine;

public class Animal_Sheep : AnimalSimple
{
    protected override void SETUP()
    {
        base.SETUP();

        durReverse = 3f;
        moveSpeed = 20f;

        shadow.SetSize(new Vector2(1.1f, 0.9f));
        shadow.SetPosition(new Vector3(1.4f, -28, 0));

        animalCollider.col.radius = 10f;
        animalCollider.col.offset = new Vector2(0, -13f);

        offsetRenderer = new Vector3(mainRenderer.transform.localPosition.x, mainRenderer.transform.localPosition.y, -1.6f);
        mainRenderer.transform.localPosition = offsetRenderer;

        animalColliderTracker.gameObject.SetActive(false);
    }
    public override void UPDATE()
    {
        if (controller.debug_disable_sheep) return;

        base.UPDATE();
    }

    protected override void END_ANIMATION()
    {
        base.END_ANIMATION();

        // Chained animations carry index -1, so only picks by index can start the bleat.
        if (tCounterLoop == 0 && selectedIndexAnimation == 0)
            Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Animal_Sheep_Bleating, transform.position);
    }
}
