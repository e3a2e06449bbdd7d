/*
 * Sets up the chicken: a 2-second reversal time, a small shadow and collider, fixed renderer depth
 * and no tracker. It plays a cluck whenever the last animation in its list has just been picked by
 * index.
 */
using UnityEngine;

public class Animal_Chicken : AnimalSimple
{
    protected override void SETUP()
    {
        base.SETUP();
        durReverse = 2f;
        moveSpeed = 20f;
        shadow.SetSize(new Vector2(0.6f, 0.7f));
        shadow.SetPosition(new Vector3(0.4f, -16, 0));
        animalCollider.col.radius = 5f;
        animalCollider.col.offset = new Vector2(0, -7f);
        offsetRenderer = new Vector3(mainRenderer.transform.localPosition.x, mainRenderer.transform.localPosition.y, -1.12f);
        mainRenderer.transform.localPosition = offsetRenderer;

        animalColliderTracker.gameObject.SetActive(false);
    }
    public override void UPDATE()
    {
        if (controller.debug_disable_chicken) return;

        base.UPDATE();
    }

    protected override void END_ANIMATION()
    {
        base.END_ANIMATION();

        // tCounterLoop is 0 only right after the base class switched animations; a chained
        // nextAnimation sets the index to -1, so that case gives no cluck.
        if (tCounterLoop == 0 && selectedIndexAnimation == animationList.Count - 1)
            Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Character_Chicken_Clucking, transform.position);
    }
}
