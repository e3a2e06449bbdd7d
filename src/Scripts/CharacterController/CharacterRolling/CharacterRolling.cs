/*
 * Gates the player's roll with a cooldown. IsCanRolling refuses while the player is dead, dashing,
 * or still within rollingCooldown seconds of the last roll. Otherwise it records the current time
 * as the roll time and returns true, so a true result also starts the cooldown.
 */
using UnityEngine;

public class CharacterRolling : MonoBehaviour
{
    [SerializeField] private float rollingCooldown = 0.5f;

    private PlayerCharacter player;
    private float lastRollingTime;

    public void INIT(PlayerCharacter _player)
    {
        player = _player;
        // Set to minus the cooldown so the first check passes even at time zero.
        lastRollingTime = -rollingCooldown;
    }

    public bool IsCanRolling()
    {
        if (player == null || player.IS_DIED)
        {
            return false;
        }

        if (player.characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Dash)
        {
            return false;
        }

        if (Time.time - lastRollingTime < rollingCooldown)
        {
            return false;
        }

        lastRollingTime = Time.time;
        return true;
    }
}
