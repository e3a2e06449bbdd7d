using UnityEngine;

//The player icon on the world map
public class WorldMapPlayerPos : MonoBehaviour
{
    private const float BLINK_SPEED = 3f;

    [SerializeField] private tk2dBaseSprite playerIcon;
    [SerializeField] private Vector2 worldToMapScale = new Vector2(0.1f, 0.1f);//map position = world position * scale + offset
    [SerializeField] private Vector2 worldToMapOffset;

    private float timeElapsed;

    //The position of the player in the field, on the map
    public void SetPlayerPos()
    {
        Vector3 _worldPosition = World.GET_PLAYER.transform.position;
        Vector3 _mapPosition = transform.localPosition;

        _mapPosition.x = _worldPosition.x * worldToMapScale.x + worldToMapOffset.x;
        _mapPosition.y = _worldPosition.y * worldToMapScale.y + worldToMapOffset.y;
        transform.localPosition = _mapPosition;
    }

    //The player is inside a building : put the icon on the building
    public void ForcePlayerPos(Vector3 _position)
    {
        _position.z = transform.localPosition.z;
        transform.localPosition = _position;
    }

    public void UpdatePlayerPos()
    {
        timeElapsed += Time.unscaledDeltaTime;

        Color _color = playerIcon.color;
        _color.a = 0.5f + 0.5f * Mathf.Abs(Mathf.Cos(timeElapsed * BLINK_SPEED));
        playerIcon.color = _color;
    }
}
