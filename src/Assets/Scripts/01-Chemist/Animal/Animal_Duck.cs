/*
 * Sets up the duck without a shadow and with a 10-unit collider. A low sorting order draws it
 * behind higher-ordered sprites. It quacks when animation 1 has just been chosen by index.
 */
using ChemistBattleAI;
using UnityEngine;

public class Animal_Duck : AnimalSimple
{
    protected override void SETUP()
    {
        base.SETUP();

        durReverse = 1f;
        moveSpeed = 20f;

        shadow.gameObject.SetActive(false);

        animalCollider.col.radius = 10f;

        mainRenderer.sortingOrder = -6;

        animalColliderTracker.gameObject.SetActive(false);
    }

    public override void UPDATE()
    {
        if (controller.debug_disable_duck) return;

        base.UPDATE();
    }

    protected override void END_ANIMATION()
    {
        base.END_ANIMATION();

        // tCounterLoop is 0 only right after a switch, so the quack plays once per switch to index
        // 1.
        if (tCounterLoop == 0 && selectedIndexAnimation == 1)
            Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Character_Duck_Quacking, transform.position);
    }
}
