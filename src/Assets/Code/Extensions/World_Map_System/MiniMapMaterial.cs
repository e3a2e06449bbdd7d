/*
 * Resource marker that finds its sprite animator among its children, inactive ones included, in
 * Awake. Refresh shows or hides the marker from the map-resource state named by its object name,
 * and leaves it as it is if that name does not parse.
 */
using UnityEngine;

public class MiniMapMaterial : MiniMapMarker
{
    private Cynobex.SpritedowAnimator.SpriteAnimator materialFoundFX;

    private void Awake()
    {
        materialFoundFX = GetComponentInChildren<Cynobex.SpritedowAnimator.SpriteAnimator>(true);
    }

    public void Refresh()
    {
        MapResourceEnum.MapResourceID _id;

        if(System.Enum.TryParse<MapResourceEnum.MapResourceID>(GetMarkerID, out _id))
        {
            active = WorldMapManager.GET_MAP_RESOURCE_STATE_BY_ID(_id);
        }
    }
    public void OnMaterialFound()
    {
        // Discovery always makes the marker visible, even if the effect is missing. It then
        // replays the effect from frame 0 in a loop, or logs an error naming this object.
        active = true;

		if (materialFoundFX != null)
		{
			materialFoundFX.PlayStartingAtFrame(0, true, false, Cynobex.SpritedowAnimator.LoopType.repeat);
		}
		else
        {
            Debug.LogError("MISSING ANIM ON MINIMAP MATERIAL ICON : " + name);
        }
	}

	/// <summary>
	/// Parses the object name as a resource ID on each read and logs on success.
	/// </summary>
	public MapResourceEnum.MapResourceID resourceID
    {
        get
        {
			MapResourceEnum.MapResourceID _id = MapResourceEnum.MapResourceID.NONE;

			if (System.Enum.TryParse<MapResourceEnum.MapResourceID>(GetMarkerID, out _id))
			{
				Debug.Log("Got Resource ID");
            }

			return _id;
		}
    }
}
