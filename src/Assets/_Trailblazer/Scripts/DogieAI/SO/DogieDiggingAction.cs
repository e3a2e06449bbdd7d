/*
 * Makes the dog dig at the mound that MoundManager has selected. On entry it sets the digging
 * flags, turns the dog to stayDirection, plays the digging animation and starts digging on the
 * mound. Each frame it counts toward delayDigging, then makes the mound drop loot and clears
 * isDigging. Meanwhile it plays a sound and a dirt particle once per animation cycle, when the
 * frame equals showSfxOnFrame.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Digging")]
public class DogieDiggingAction : DogieAction
{
    private float currentDelay;

    [Header("Particle")]
    public Vector3 offsetSpawnFX;

    [Header("SFX")]
    public int showSfxOnFrame;
    public AudioEnum.SFXID sfxID;

    private bool hasShowSfx;
    /// <summary>
    /// In seconds: with the default of 4, loot drops on the first frame after 4 seconds of digging.
    /// </summary>
    public float delayDigging = 4f;

    public override void OnEnterAction(DogieStateController controller)
    {
        controller.dogieManager.isChasing = false;
        controller.dogieManager.isFromIdle = false;
        controller.dogieManager.isDigging = true;

        // The direction is set here from stayDirection, not taken over from the earlier movement.
        controller.dogieManager.overrideDirection = false;
        controller.dogieManager.characterAnimation.SetDirection(controller.dogieManager.stayDirection);

        controller.dogieManager.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Dogie_Digging);
        currentDelay = 0;

        MoundManager.Instance.selectedMoundObject.Digging();

        hasShowSfx = false;
    }

    public override void DogieAct(DogieStateController controller)
    {
        DIGGING(controller);
    }

    private void DIGGING(DogieStateController controller)
    {
        currentDelay += Time.deltaTime;
        if (currentDelay > delayDigging)
        {
            MoundManager.Instance.selectedMoundObject.DropLoots();
            controller.dogieManager.isDigging = false;
        }

        // The one-shot sound is re-armed when the animation returns to frame 1. showSfxOnFrame
        // must therefore differ from 1, or re-arming and firing happen on the same frame and
        // repeat each frame.
        if (hasShowSfx)
        {
            if(controller.dogieManager.characterAnimation.CurrentFrame == 1)
            {
                hasShowSfx = false;
            }
        }

        if (controller.dogieManager.characterAnimation.CurrentFrame == showSfxOnFrame && !hasShowSfx)
        {
            hasShowSfx = true;
            Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(sfxID, controller.dogieManager.gameObject);
            // The dirt particle is mirrored only when the dog faces Right.
            bool flip = (controller.dogieManager.characterAnimation.CurrentDirection == GlobalEnum.Direction.Right) ? true : false;
            BattleController.Instance.particlePoolingController.SpawnParticle(
                            GlobalEnum.ParticleID.Particle_Dirt_Plains,
                            controller.dogieManager.transform.position + offsetSpawnFX,
                            Vector3.zero,
                            Vector3.zero,
                            22,
                            flip
                        );
        }
    }
}
