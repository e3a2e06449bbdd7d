/*
 * Leads the dog to a target NPC, or to a door's waiting point when that NPC is inside an indoor
 * field, and matches its pace to how far away the main character is. OnEnterAction caches DogieAI
 * and DogieManager, works out the destination with NPCDestinationPoint, asks for a first path and
 * sets the speed to 180. GoToNPC then works out the destination again every frame, asks for a new
 * path every 0.5 seconds, and picks speed and animation from the distance to the player. The
 * cached dogieAI and dogieManager are set only in OnEnterAction, so that method must run before
 * DogieAct.
 */
using System;
using UnityEngine;
using GlobalEnum;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Find NPC")]
public class DogieFindNPCAction : DogieAction
{
    private float distanceToMC;
    private DogieAI dogieAI;
    private DogieManager dogieManager;
    private Vector3 playerPos;
    /// <summary>
    /// The offset is read once on entry. Each frame it is added to the player's current position,
    /// and distances are measured from that point.
    /// </summary>
    private Vector3 playerOffset;
    private float timeElapsed;
    private float customSpeed = 150f;
    private float extraSpeed;

    public override void OnEnterAction(DogieStateController controller)
    {
        dogieAI = controller.gameObject.GetComponent<DogieAI>();
        dogieManager = controller.dogieManager;
        
        playerPos = dogieManager.mainCharacter.transform.position;
        playerOffset = dogieManager.mainCharacter.gameObject.GetComponent<PlayerCharacter>().OffsetPosition;
        
        Vector3 NPCPos = NPCDestinationPoint(controller);

        dogieManager.nextDogieDestination = NPCPos;
        dogieManager.isChasing = true;
        dogieManager.overrideDirection = true;
        dogieManager.isFromIdle = false;
        

        dogieAI.UpdateDogiePathOnce(dogieManager.nextDogieDestination);
        
        extraSpeed = 20f;
        // 150 + 150 * (20 / 100) = 180. This same value is used again in the run band.
        dogieAI.speed = customSpeed + customSpeed * (extraSpeed / 100f);
    }

    public override void DogieAct(DogieStateController controller)
    {
        GoToNPC(controller);
    }

    private void GoToNPC(DogieStateController controller)
    {
        var enemyPos = controller.transform.position;
        var npcPos = NPCDestinationPoint(controller);

        playerPos = dogieManager.mainCharacter.transform.position;
        

        var debugDistance = Vector2.Distance(enemyPos, npcPos);
        distanceToMC = Vector2.Distance(enemyPos, playerPos + playerOffset);

        // Limits how often a path is requested: about once every 30 frames at 60 fps. The
        // destination is still worked out every frame.
        timeElapsed += Time.deltaTime;
        if (timeElapsed>=0.5f)
        {
            timeElapsed = 0.0f;

            controller.dogieManager.nextDogieDestination = npcPos;
            dogieAI.UpdateDogiePathOnce(npcPos);
        }
        
        // Distance bands. Up to 150: run at 180. From 200 to 300 while the player stands still:
        // walk at 50. Over 300: stop and idle. Between 150 and 200, or between 200 and 300 while
        // the player moves, no branch runs, so the speed and animation from the last frame stay.
        // For example, at 175 the dog keeps whatever it was doing.
        if (distanceToMC <= 150f)
        {
            dogieAI.speed = customSpeed + customSpeed * (extraSpeed / 100f);

            dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Run);
        }
        else if (distanceToMC > 200f && distanceToMC <= 300f && !dogieManager.CheckIfMCisMoving())
        {
            dogieAI.speed = 50f;
            
            dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Walk);
        }
        else if (distanceToMC > 300f)
        {
            dogieAI.speed = 0f;
            
            dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Idle);
        }
    }

    /// <summary>
    /// A DEV or DAN target sitting at the origin or at (0, 2000, 200) makes the manager switch to
    /// the other NPC. For that call fieldID stays NONE, so the result depends on how IsIndoor
    /// treats NONE. Otherwise the field is looked up from the NPC's position. An indoor field gives
    /// the door's waiting point. Any other field gives the NPC's position.
    /// </summary>
    private Vector2 NPCDestinationPoint(DogieStateController controller)
    {
        #region NPC Position Version

        NPC NPC = dogieManager.NPCTarget.GetComponent<NPC>();
        FieldID fieldID = FieldID.NONE;

        if (NPC.GetNpcID == NPCEnum.NpcID.DEV && (NPC.transform.position == Vector3.zero ||
            NPC.transform.position == new Vector3(0, 2000, 200)))
        {
            DogieManager.Instance.CHANGE_NPC_TARGET(NPCEnum.NpcID.DAN);
        }
        else if (NPC.GetNpcID == NPCEnum.NpcID.DAN && (NPC.transform.position == Vector3.zero ||
                 NPC.transform.position == new Vector3(0, 2000, 200)))
        {
            DogieManager.Instance.CHANGE_NPC_TARGET(NPCEnum.NpcID.DEV);
        }
        else
        {
            fieldID = RegionDataManager.GET_FIELD_ID_BY_POSITION(NPC.transform.position);
        }

        if (RegionDataManager.IsIndoor(fieldID))
        {
            Vector2 npcPos = new Vector2();

            BuildingDoor buildingDoor = RegionDataManager.GetDoorFromField(fieldID);

            if (buildingDoor != null)
            {
                npcPos = buildingDoor.GetDogieWaitingPoint;
            }
            else
            {
                // With no door found for the field, an error is logged and the player's position
                // is used, so a destination is still returned.
                Debug.LogError("Door not found for Field ID : " + fieldID);
                npcPos = World.GET_PLAYER.POSITION;
            }
            
            return npcPos;
        }
        else
        {
            // The Vector3 position is implicitly converted to Vector2, which drops z.
            return NPC.transform.position;
        }

        #endregion
    }
}
