/*
 * Fits the player character into the actor-event calls that scripted events make. Most overrides
 * let the base class record the request first and then pass it to the PlayerCharacter or its
 * animation player. INIT must run before any other call, because every other method uses player or
 * characterAnimation. A forced BATH animation hides the player's shadow, and stopping or skipping
 * it shows the shadow again.
 */
using CharacterChemist.Animation;
using GlobalEnum;
using UnityEngine;

public class PlayerEvent : ActorEvent
{
    PlayerCharacter player;
    CharacterAnimationPlayer characterAnimation;

    public void INIT(PlayerCharacter player)
    {
        // The player has no NPC id, so the inherited npcID is set to NONE.
        npcID = NPCEnum.NpcID.NONE;
        this.player = player;
        this.characterAnimation = player.characterAnimation;
    }

    public override void SetInitialActor(Vector3 startPos, Direction startDir, bool _isDynamic)
    {
        base.SetInitialActor(startPos, startDir, _isDynamic);
        player.SetCharacterOnEvent(_isDynamic);
        // startPos is where the character should appear, so the offset is removed to get the
        // transform position; for example, startPos (3,2,0) with OffsetPosition (0,0.5) places the
        // transform at (3,1.5,0).
        player.transform.position = startPos - (Vector3)player.OffsetPosition;
        player.SetDirection(startDir);
    }

    public override void SetActorEventWaypoint(NPCWaypoint waypoint, bool isNextMove, System.EventHandler onReach, bool isReversed)
    {
        base.SetActorEventWaypoint(waypoint, isNextMove, onReach, isReversed);
        player.SetEventWaypoint(waypoint, isNextMove, isReversed);
    }

    public override void SetActorEmoticon(EmoticonIDEnum emoticonID, Vector3 offset)
    {
        player.PlayEmoticonClip(emoticonID, offset);
    }

    public override void SetActorDirection(Direction dir)
    {
        // None is never passed on: it becomes Bottom, so the player always faces a real direction.
        player.SetDirection(dir == Direction.None ? Direction.Bottom : dir);
    }

    public override void SetForcedAnimation(TypeAnimation anim, Direction dir = Direction.Bottom, float depth = 0, Vector2 offset = default)
    {
        // Only anim and dir go to the base class; depth and offset are accepted but not used here.
        base.SetForcedAnimation(anim, dir);
        player.SetDirection(dir);
        characterAnimation.PlayAnimation(anim);
        switch (anim)
        {
            case TypeAnimation.BATH:
                {
                    player.GetShadow.SetActive(false);
                    break;
                }
            default:
                break;
        }
    }

    public override void StopForcedAnimation()
    {
        base.StopForcedAnimation();
        characterAnimation.PlayAnimation(TypeAnimation.Idle);
        // Checks forcedAnim after the base call to undo the change SetForcedAnimation made for
        // BATH.
        switch (forcedAnim)
        {
            case TypeAnimation.BATH:
                {
                    player.GetShadow.SetActive(true);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Skipping only restores the shadow; unlike StopForcedAnimation, it neither calls the base
    /// class nor plays Idle.
    /// </summary>
    public override void SkipHandle()
    {
        switch (forcedAnim)
        {
            case TypeAnimation.BATH:
                {
                    player.GetShadow.SetActive(true);
                    break;
                }
            default:
                break;
        }
    }

    public override Vector3 GetCurrentPosition => player.POSITION;
    public override GameObject GetActorGameObject => player.gameObject;
}
