/*
 * Runs the HUD element that shows the player's selected tool. Init fills toolsDataList with one
 * ToolsData each for axe, hammer and sickle, picked from toolsDataCollections by current upgrade
 * level. ChangeTools cycles the selection and UpdateTools swaps in a new level, both updating the
 * icon and the player's selected tool. ToolsHUDUpdate ticks the page buttons and, while in
 * CHANGE_TOOLS_RIGHT, slides three tool objects toward fixed slots. SwapComplete ends an animation
 * by swapping the first two toolsList entries and re-caching their sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ToolsHUDUI : MonoBehaviour
{
	[SerializeField] private ChemistPageButton rightPageButton, leftPageButton;

	/// <summary>
	/// toolsDataCollections holds every tool at every level, while toolsDataList holds the current
	/// level of each tool type and is indexed by toolID.
	/// </summary>
	[SerializeField] private List<ToolsData> toolsDataList, toolsDataCollections;
	[SerializeField] private List<GameObject> toolsList;
	private GameObject toolObject_1, toolObject_2, currentTools, nextTools;
	private int currentToolsID;

	private enum ToolsAnimationState
	{
		NONE, CHANGE_TOOLS_RIGHT, CHANGE_TOOLS_LEFT, RETURN, RETURN_2
	}

	private ToolsAnimationState animationState;

	private Vector3 modifyPosition_1, modifyPosition_2, destPosition_1, destPosition_2, defaultPosition_1, defaultPosition_2;
	private Vector3 modifyScale_1, modifyScale_2, destScale_1, destScale_2;
	private Color modifyColor_1, modifyColor_2, destColor_1, destColor_2;
	private float animationSpeed, color_1, color_2;
	private float scale_1, scale_2, xDist_1, xDist_2;
	private float X1ToD1, X2ToD1, X1ToD2, X2ToD2, D1ToG2, D2ToG1;

	private tk2dBaseSprite toolsSprite_1, toolsBox_1, toolsSprite_2, toolsBox_2;
	private GameObject tools1, tools2, tools3;

	private int toolID;
	[SerializeField] private tk2dSprite toolIcon;

	//Homonculus
	[SerializeField] private tk2dBaseSprite homonculusBox, homonculusIcon;
	[SerializeField] private tk2dBaseSprite homonculusAction;

	private void Awake()
	{
		Reset();	
	}

	public void Init() {
		// Clearing first lets Init run again without duplicating entries.
		toolsDataList.Clear();
		AddToolsByLevel(GlobalEnum.WeaponTypeEnum.AXE, ChemistUpgradeManager.GetToolsLevel(GlobalEnum.WeaponTypeEnum.AXE));
		AddToolsByLevel(GlobalEnum.WeaponTypeEnum.HAMMER, ChemistUpgradeManager.GetToolsLevel(GlobalEnum.WeaponTypeEnum.HAMMER));
		AddToolsByLevel(GlobalEnum.WeaponTypeEnum.SICKLE, ChemistUpgradeManager.GetToolsLevel(GlobalEnum.WeaponTypeEnum.SICKLE));
		// Init leaves the icon and the player's tool untouched; they change on the next
		// ChangeTools or UpdateTools.
		toolID = 1; // Untuk hammer/palu
	}

	private void AddToolsByLevel(GlobalEnum.WeaponTypeEnum weaponType, int level) {
		// Only the first entry matching both type and level is added; with no match, that type is
		// left out of the list.
		for (int i = 0; i < toolsDataCollections.Count; i++) {
			if (level == toolsDataCollections[i].ToolsLevel && weaponType == toolsDataCollections[i].WeaponType) {
				toolsDataList.Add(toolsDataCollections[i]);
				break;
			}
		}
	}

	/// <summary>
	/// Replaces the list entry of the given type with the collection entry for the new level. Axe,
	/// hammer and sickle map to indices 0, 1 and 2, the order Init adds them in. The icon and the
	/// player's tool refresh only when that index equals toolID, so upgrading an unselected tool
	/// changes only the data.
	/// </summary>
	public void UpdateTools(GlobalEnum.WeaponTypeEnum weaponType, int level) {
		for (int i = 0; i < toolsDataCollections.Count; i++) {
			if (level == toolsDataCollections[i].ToolsLevel && weaponType == toolsDataCollections[i].WeaponType) {
				for (int j = 0; j < toolsDataList.Count; j++) {
					if (toolsDataList[j].WeaponType == weaponType) {
						toolsDataList[j] = toolsDataCollections[i];
						int toolIDChecker = 0;
						switch (weaponType) {
							case GlobalEnum.WeaponTypeEnum.AXE:
								toolIDChecker = 0;
								break;
							case GlobalEnum.WeaponTypeEnum.HAMMER:
								toolIDChecker = 1;
								break;
							case GlobalEnum.WeaponTypeEnum.SICKLE:
								toolIDChecker = 2;
								break;
						}
						if (toolID != toolIDChecker) break;
						toolIcon.SetSprite(toolsDataList[j].IconName);
						PlayerCharacter.Instance.SetSelectedTools(toolsDataList[toolID]);
						break;
					}
				}
			}
		}
	}

	#region MainHUDParent
	public void ToolsHUDUpdate()
	{
		// The page buttons update on every call, whatever the animation state.
		rightPageButton.ChemistPageButtonUpdate();
		leftPageButton.ChemistPageButtonUpdate();

		switch (animationState)
		{
			case ToolsAnimationState.CHANGE_TOOLS_RIGHT:
				Vector3 position_1 = tools1.transform.localPosition, scale_1 = tools1.transform.localScale;
				Vector3 position_2 = tools2.transform.localPosition, scale_2 = tools2.transform.localScale;
				Vector3 position_3 = tools3.transform.localPosition, scale_3 = tools3.transform.localScale;
				// Each object moves at animationSpeed units per second and snaps to its slot once
				// it passes it. tools1 goes to x 15, z 15 at 0.8 scale, tools2 to x 0 at full
				// scale, and tools3 to x -15, z -15, moving twice as fast along x. With
				// animationSpeed 60, a 0.1 s frame moves tools1 6 units in both x and z.
				if (position_1.x < 15.0f)
				{
					position_1.x += animationSpeed * Time.deltaTime; position_1.z += animationSpeed * Time.deltaTime;
					if (position_1.x >= 15.0f)
					{
						position_1.x = 15.0f; position_1.z = 15.0f;
						scale_1.x = 0.8f;
						scale_1.y = 0.8f;
					}
					tools1.transform.localPosition = position_1; tools1.transform.localScale = scale_1;
				}
				if (position_2.x < 0)
				{
					position_2.x += animationSpeed * Time.deltaTime;
					if (position_2.x >= 0)
					{
						position_2.x = 0;
						scale_2.x = 1.0f;
						scale_2.y = 1.0f;
					}
					tools2.transform.localPosition = position_2; tools2.transform.localScale = scale_2;
				}
				if (position_3.x > -15f)
				{
					position_3.x -= animationSpeed * Time.deltaTime * 2.0f; position_3.z -= animationSpeed * Time.deltaTime;
					if (position_3.x <= -15.0f) { position_3.x = -15.0f; position_3.z = -15.0f; }
					tools3.transform.localPosition = position_3; tools3.transform.localScale = scale_3;
				}
				break;
			default:
				break;
		}
	}
	#endregion

	public void ChangeTools(int _dir, bool _playSfx = true)
	{
		// Wraps around the list: with three tools, moving right from 2 goes to 0 and moving left
		// from 0 goes to 2. A _dir other than 1 or -1 keeps toolID but still reapplies the icon
		// and the player's tool.
		if (_dir == 1)
		{
			toolID++;
			if (toolID > toolsDataList.Count - 1) toolID = 0;
		}
		else if (_dir == -1)
		{
			toolID--;
			if (toolID < 0) toolID = (toolsDataList.Count - 1);
		}

		toolIcon.SetSprite(toolsDataList[toolID].IconName);
		PlayerCharacter.Instance.SetSelectedTools(toolsDataList[toolID]);
		if (_playSfx)
			Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Button_Select);
	}

	private void Reset()
	{
	}
	private void SwapComplete()
	{
		// Returning to NONE stops ToolsHUDUpdate from moving the objects.
		animationState = ToolsAnimationState.NONE;

		// Swaps the first two toolsList entries, then re-caches their box and inner sprites in the
		// new order.
		GameObject tempObj = toolsList[0];
		toolsList[0] = toolsList[1];
		toolsList[1] = tempObj;

		toolObject_1 = toolsList[0];
		toolObject_2 = toolsList[1];

		toolsBox_1 = toolObject_1.GetComponent<tk2dBaseSprite>();
		toolsBox_2 = toolObject_2.GetComponent<tk2dBaseSprite>();

		toolsSprite_1 = toolObject_1.GetComponentInChildren<tk2dBaseSprite>();
		toolsSprite_2 = toolObject_2.GetComponentInChildren<tk2dBaseSprite>();
	}
}
