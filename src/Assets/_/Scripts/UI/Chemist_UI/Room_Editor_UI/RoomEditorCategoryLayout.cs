/*
 * Grid of room editor category buttons whose labels are rewritten whenever the language changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoomEditorCategoryLayout : ChemistGridUILayout
{
	private const string FURNITURE_FLOOR = "FURNITURE_FLOOR_";
	private const string FURNITURE_OBJECT = "FURNITURE_OBJECT_";
	private const string FURNITURE_ACCESSORY = "FURNITURE_ACCESSORY_";
	private const string FURNITURE_WALL = "FURNITURE_WALL_";
	private List<string> furnitureTypeList;
	private List<ItemData> allFurnitureList;
	private int furnitureTypeID = 0;
	
	public override void InitChemistCustomLayout()
	{
		base.InitChemistCustomLayout();
	}

    public override void OnLanguageChange()
    {
        // Row i of column 0 gets the i-th enum value in Enum.GetValues order, so the layout must
        // not have more rows than the enum has values.
        List<RoomObjectEnum.RoomObjectType> roomCategoryList = Enum.GetValues(typeof(RoomObjectEnum.RoomObjectType)).Cast<RoomObjectEnum.RoomObjectType>().ToList();
        for(int i = 0; i < row; i++)
        {
            RoomEditorCategoryButton btn = (RoomEditorCategoryButton)GetButtonByPosition(0,i);
            btn.Set(roomCategoryList[i]);
        }
    }
}
