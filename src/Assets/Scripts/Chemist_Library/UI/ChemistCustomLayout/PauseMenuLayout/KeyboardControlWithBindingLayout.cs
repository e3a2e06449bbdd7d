/*
 * Grid of KeyboardBindingList buttons sized to an InControl action list. Set rebuilds the buttons,
 * RefreshKeyBinding shows each action's current binding, and GetPlayerActionByID maps a button ID
 * back to its action. Set has to run before the other two, because it stores the list they read.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using InControl;

public class KeyboardControlWithBindingLayout : ChemistGridUILayout
{
    private List<PlayerAction> actionList;
    
    public void Set(List<PlayerAction> _list)
    {
        float colCount = col;
        // Float division so the row count rounds up: 10 actions in 3 columns give 3.33, so 4 rows
        // and 12 cells.
        float rowCount = _list.Count / colCount;
        actionList = _list;
        
        ClearButtons();
        row = Mathf.CeilToInt(rowCount);
        
        CreateButtons();
        
        KeyboardBindingList bindingList;
        int idx = 0;
        Vector3 pos = StaticParameter.VECTOR_ZERO;
        
		for(int j = 0; j < row;++j)
		{
			for(int k= 0; k < col;++k)
			{
				bindingList = (KeyboardBindingList)GetButtonByPosition(k,j);
				
			    // Used cells get sequential IDs in row-major order and an x of 160 per column;
			    // leftover cells are deactivated and moved off screen.
			    if(idx < _list.Count)
			    {
					pos = bindingList.transform.localPosition; 
					pos.x = 160 * k;
					bindingList.transform.localPosition = pos;
					
					bindingList.SetButtonID(idx);
					idx ++;
				}
				else
				{
					bindingList.buttonActive = false;
					bindingList.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
				}
			}
		}
    }
    
    public void RefreshKeyBinding()
    {
        int idx = 0;
        for(int row = 0; row < this.row; ++row)
        {
            for(int col = 0; col <  this.col; ++col)
            {
            	if(idx < actionList.Count)
            	{
            		KeyboardBindingList bindingList =  (KeyboardBindingList)GetButtonByPosition(col, row);
            		bindingList.Set(actionList[idx]);
            		idx++;
            	}
            }
        }
    }
    
    public PlayerAction GetPlayerActionByID(int _index)
    {
        // The index is a button ID assigned in Set; an index at or past the list size throws.
        return actionList[_index];
    }
}
