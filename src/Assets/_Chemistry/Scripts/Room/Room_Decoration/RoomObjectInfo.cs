/*
 * Placement tag icon whose Set shows it with a named sprite; write-only properties toggle its
 * object and tint the icon.
 */
using UnityEngine;
using UnityEngine.U2D;

public class RoomObjectInfo : MonoBehaviour
{
	#region SERIALIZE FIELD
	[SerializeField] private tk2dBaseSprite infoIcon;
	#endregion
	#region PROPERTIES
	public bool active
	{
		set
		{
			this.gameObject.SetActive(value);
		}
	}
	public Color color
	{
		set
		{
			infoIcon.color = value;
		}
	}
	#endregion

	#region METHODS
	public void Set(string _iconName)
	{
		active = true;
		infoIcon.SetSprite(_iconName);
	}
	#endregion
}
