/*
 * Plays the dog's three-part cry: a start animation, an idle animation held for 20 of its own
 * lengths, then an end animation. Each part is timed by adding Time.deltaTime to its own counter.
 * When all three are done, it keeps clearing isCharacterDeath on the manager each frame. The cry
 * sound plays once on entry.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Cry")]
public class DogieCryAction : DogieAction
{
    private float currentCryStart;
    private float totalCryStart;

    private float currentCryEnd;
    private float totalCryEnd;

    private float currentCryIdle;
    private float totalCryIdle;

    public override void OnEnterAction(DogieStateController controller)
    {
        controller.dogieManager.isFromIdle = false;

        DogieAnimationData cryStartData = controller.dogieManager.characterAnimation.animationList.GetData(GlobalEnum.TypeAnimation.Dogie_CryStart);
        // Ending 0.1 seconds early means a 1.0-second start clip advances after 0.9 seconds.
        totalCryStart = cryStartData.animationDuration - 0.1f;
        currentCryStart = 0;

        DogieAnimationData cryIdleData = controller.dogieManager.characterAnimation.animationList.GetData(GlobalEnum.TypeAnimation.Dogie_CryIdle);
        // A 0.5-second idle clip makes the idle phase last 10 seconds.
        totalCryIdle = (cryIdleData.animationDuration * 20f);
        currentCryIdle = 0;

        DogieAnimationData cryEndData = controller.dogieManager.characterAnimation.animationList.GetData(GlobalEnum.TypeAnimation.Dogie_CryEnd);
        totalCryEnd = cryEndData.animationDuration - 0.1f;
        currentCryEnd = 0;

        controller.dogieManager.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Dogie_CryStart);

        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Character_Dog_Cry, controller.gameObject);
    }

    public override void DogieAct(DogieStateController controller)
    {
        CRY(controller);
    }

    private void CRY(DogieStateController controller)
    {
        if (currentCryStart < totalCryStart)
        {
            currentCryStart += Time.deltaTime;
        }
        else
        {
            if (currentCryIdle < totalCryIdle)
            {
                // PlayAnimation is requested every frame of the phase, not only once on entering
                // it.
                controller.dogieManager.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Dogie_CryIdle);
                currentCryIdle += Time.deltaTime;
            }
            else
            {
                if (currentCryEnd < totalCryEnd)
                {
                    controller.dogieManager.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Dogie_CryEnd);
                    currentCryEnd += Time.deltaTime;
                }
                else
                {
                    // Runs on every frame after the end phase for as long as this action stays
                    // current.
                    controller.dogieManager.isCharacterDeath = false;
                }
            }
        }
    }
}
