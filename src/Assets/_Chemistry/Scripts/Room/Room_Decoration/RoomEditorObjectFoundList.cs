/*
 * Popup listing up to ten names of room objects: Awake builds ten hidden rows once, Set fills them
 * and places the popup beside a position, ChangeTarget moves a cursor arrow to a row, and Hide
 * parks the popup off screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomEditorObjectFoundList : MonoBehaviour
{
	private const float ROW_SIZE = 20;
	#region SERIALIZE FIELD
	[SerializeField] 
	private RoomObjectFoundInfo roomObjectFoundInfoPrefab;

	[SerializeField] 
	private Transform listContainer;

	[SerializeField] 
	private GameObject cursorArrow;

	[SerializeField] 
	private GameObject R3ButtonLegend;
	#endregion

	#region VARIABLE
	private List<RoomObjectFoundInfo> roomObjectFoundList;
	#endregion

	#region MONOBHEAVIOUR
	private void Awake()
	{
		//INITIALIZE 
		roomObjectFoundList = new List<RoomObjectFoundInfo>();

		//CREATE BUTTONS
		for(int i = 0; i < 10; i++)
		{
			var buttonInstance =Instantiate(roomObjectFoundInfoPrefab, this.listContainer);
			Vector3 pos = StaticParameter.VECTOR_ZERO;
			// Rows stack downward by ROW_SIZE, so row 3 sits at y = -60.
			pos.y = i * -ROW_SIZE;
			buttonInstance.transform.localPosition = pos;
			buttonInstance.Hide();
			roomObjectFoundList.Add(buttonInstance);
		}
	}
	#endregion

	#region METHODS
	public void Set(List<string> _foundList, Vector3 _pos)
	{
		//SETUP
		float GAP = 50;
		int foundCount = _foundList.Count;

		// Names past the tenth are ignored, and rows without a name are hidden.
		for(int i = 0; i < 10; i++)
		{
			if(i < foundCount)
			{
				roomObjectFoundList[i].Set(_foundList[i]);
			}
			else
			{
				roomObjectFoundList[i].Hide();
			}
		}

		//SET POSITION
		_pos.x += GAP;
		// With the x offset above, the popup sits 50 units right of and above _pos, e.g. (100, 40)
		// becomes (150, 90).
		_pos.y += GAP;
		this.transform.localPosition = _pos;

		R3ButtonLegend.SetActive(foundCount > 1);
		active = true;
	}

	public void Hide()
	{
		this.active = false;
		this.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
	}

	public void ChangeTarget(int _index)
	{
		Vector3 pos = cursorArrow.transform.localPosition;
		// Uses the row spacing, so index 2 puts the arrow at y = -40; the index must be 0 to 9.
		pos.y = ROW_SIZE * -_index;
		cursorArrow.transform.localPosition = pos;
		roomObjectFoundList[_index].OnCursorIn(true);
	}
	#endregion

	#region PROPERTIES
	public bool active
	{
		set
		{
			this.gameObject.SetActive(value);
		}
	}
	#endregion
}
