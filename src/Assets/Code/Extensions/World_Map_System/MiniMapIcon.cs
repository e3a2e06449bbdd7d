/*
 * Places the icon at the given position divided by 20, the same scale MiniMap uses, at z -5, and
 * logs the input coordinates.
 */
using UnityEngine;

public class MiniMapIcon : MonoBehaviour
{
	public void Set(Vector3 _pos)
	{
		Vector3 _newPos = new Vector3();
		Debug.Log(_pos.x + " - " + _pos.y);

		_newPos.x = _pos.x / 20;
		_newPos.y = _pos.y / 20;
		_newPos.z = -5;

        this.transform.position = _newPos;
	}
}
