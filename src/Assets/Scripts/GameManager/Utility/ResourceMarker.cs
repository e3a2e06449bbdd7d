/*
 * Map pin for a resource point, found by parsing its GameObject name as a MapResourceID. Refresh
 * shows it only once WorldMapManager reports it discovered. OnMaterialFound shows it at once and
 * plays its found animation.
 */
using UnityEngine;

//Pin of a resource point (named after its MapResourceID), shown once the resource is discovered
public class ResourceMarker : MapMarker
{
    private Cynobex.SpritedowAnimator.SpriteAnimator materialFoundFX;

    private void Awake()
    {
        // Passing true includes inactive children, so the animator is found even when it starts
        // hidden.
        materialFoundFX = GetComponentInChildren<Cynobex.SpritedowAnimator.SpriteAnimator>(true);
    }

    public void Refresh()
    {
        MapResourceEnum.MapResourceID _id = GetMapResourceID;

        // If the name does not parse as a MapResourceID, the marker's active state is left
        // unchanged.
        if (_id != MapResourceEnum.MapResourceID.NONE)
        {
            gameObject.SetActive(WorldMapManager.GET_MAP_RESOURCE_STATE_BY_ID(_id));
        }
    }

    public void OnMaterialFound()
    {
        gameObject.SetActive(true);

        if (materialFoundFX != null)
        {
            // Restarts the found animation from frame 0 and repeats it.
            materialFoundFX.PlayStartingAtFrame(0, true, false, Cynobex.SpritedowAnimator.LoopType.repeat);
        }
    }

    public MapResourceEnum.MapResourceID GetMapResourceID
    {
        get
        {
            MapResourceEnum.MapResourceID _id = MapResourceEnum.MapResourceID.NONE;
            // Falls back to NONE when the name is not a member.
            System.Enum.TryParse<MapResourceEnum.MapResourceID>(gameObject.name, out _id);
            return _id;
        }
    }
}
