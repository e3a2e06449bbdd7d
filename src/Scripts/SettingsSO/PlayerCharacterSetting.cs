/*
 * Player character defaults: base stats, head offset, attack step, knockback duration, raycast
 * distance and the default wake-up position.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PLAYER_CHARACTER_SETTING", menuName = "Chemist/Settings/Player Character Setting")]
public class PlayerCharacterSetting : ScriptableObject
{
    public BaseStatus           BASE_STATUS = new BaseStatus(150,150,0,150f);

    public Vector3              HEAD_POSITION = new Vector3(0,100,-10);

    public float                ATTACK_MOVE = 5;

    public float                DURATION_KNOCK_BACK = 0.15f;

    public float                RAYCAST_DISTANCE = 15;

    /// <summary>
    /// World position used as the wake-up point.
    /// </summary>
    public Vector3              DEFAULT_WAKE_UP_POSITION = new Vector3(-10598,4771,47.7f);
}
