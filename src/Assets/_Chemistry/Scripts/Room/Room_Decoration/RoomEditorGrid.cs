/*
 * Grid cell for the room editor whose write-only properties show or hide its object, tint its
 * sprite with one of two inspector colors, and give its sprites one sorting order.
 */
using UnityEngine;

public class RoomEditorGrid : MonoBehaviour
{
   	#region VARIABLE
    private const int GRID_SIZE = 32;
   	#endregion

	#region SERIALIZE FIELD
	[SerializeField] 
	private Color ENABLE_COLOR;
	
	[SerializeField] 
	private Color DISABLE_COLOR;
	
	[SerializeField] 
	private tk2dBaseSprite gridSprite;
	#endregion

	#region PROPERTIES
	public bool active
	{
		set
		{
			this.gameObject.SetActive(value);
		}
	}

	public bool enable
	{
		set
		{
			if(value)
				gridSprite.color = ENABLE_COLOR;
			else
				gridSprite.color = DISABLE_COLOR;
		}
	}

	public int sortingOrder
	{
		set
		{
			// GetComponentsInChildren also returns this object's own sprite and skips inactive
			// children.
			foreach(tk2dBaseSprite childSprite in this.transform.GetComponentsInChildren<tk2dBaseSprite>())
			{
				childSprite.SortingOrder = value;
			}
		}
	}
	#endregion
}
