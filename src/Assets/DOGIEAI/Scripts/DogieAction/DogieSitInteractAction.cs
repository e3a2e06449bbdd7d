/*
 * All the work happens on entry. It clears the chase and from-idle flags, turns the dog's collider
 * on, faces the player, plays one bark sound at the dog's position, sets SitIdle for NORMAL state
 * or CryIdle otherwise, and spawns a noticing emoticon. DogieAct is empty, so that pose and those
 * flags stay unchanged until another action takes over.
 */
using UnityEngine;
using GlobalEnum;
using DOGIE_ENUM;
using AudioEnum;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Sit Interact")]
public class DogieSitInteractAction : DogieAction
{
     public override void OnEnterAction(DogieStateController controller)
    {            
        controller.dogieManager.isChasing = false;
        controller.dogieManager.isFromIdle = false;
        
        controller.dogieManager.overrideDirection = true;
        controller.dogieManager.dogieCollider.enabled = true;
        
        controller.dogieManager.LookAtPlayer();

        Chemist_SFX.PLAY_SFX_ONE_SHOT(SFXID.SFX_Character_Dog_Bark, controller.dogieManager.gameObject.transform.position);
        
        if (controller.STATE == DOGIE_STATE.NORMAL)
        {
            controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_SitIdle);
        }
        else
        {
            controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_CryIdle);
        }
        
        // The emoticon is placed 10 units right and 45 units up from the dog's transform.
        BattleController.Instance.emoticonPoolingController.Spawn(EmoticonIDEnum.NOTICING,
            controller.dogieManager.gameObject.transform, new Vector3(10f, 45f,0f),1,false);
    }

    public override void DogieAct(DogieStateController controller)
    {
    }
}
