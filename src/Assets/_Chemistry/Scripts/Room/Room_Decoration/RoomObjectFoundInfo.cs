/*
 * One row of the found objects list that shows a name and widens its sliced frame to the text's
 * preferred width, keeping the frame's height.
 */
using UnityEngine;
using UnityEngine.U2D;
using TMPro;

public class RoomObjectFoundInfo : ChemistCustomButton
{
    #region SERIALIZEFIELD
	[SerializeField] 
	private TextMeshProUGUI objectNameTxt;
    #endregion
    public void Set(string _name)
	{
		Show();
		objectNameTxt.text = _name;
		float width = objectNameTxt.preferredWidth;

		tk2dSlicedSprite frame = (tk2dSlicedSprite)buttonFrame;
		 tk2dSlicedSprite hover = (tk2dSlicedSprite)buttonHoverFrame;
		Vector2 tempdimension = frame.dimensions;
		tempdimension.x = width;

		frame.dimensions  = tempdimension;
	}
}
