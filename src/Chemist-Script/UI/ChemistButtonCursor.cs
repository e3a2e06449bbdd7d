/*
 * Frames a selected button with four corner sprites and pulses them. SetCursorTarget places the
 * corners at the button's half-size offsets and derives inward and outward positions from them. It
 * then reparents the cursor under the button. ChemistButtonCursorUpdate, called each frame, steps
 * the corners through inward, rest, outward and rest, one step per cursorAnimateDelay of unscaled
 * time. The active setter shows or hides the cursor and enables or blocks retargeting.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChemistButtonCursor : MonoBehaviour
{
	private const float CURSOR_POSITION_Z = -20f;

	protected enum ButtonCursorAnimationState
	{
		NONE, MOVE_1, MOVE_2, MOVE_3, MOVE_4
	}

	[SerializeField]
	protected GameObject[]      cursorSpriteList;
	/// <summary>
	/// Each list needs four entries, indexed like cursorSpriteList: left-top, right-top, left-down,
	/// right-down. The lists are filled on the first SetCursorTarget.
	/// </summary>
	protected List<Vector3>     cursorDefaultPosition = new List<Vector3>();
	protected List<Vector3>     cursorMidPosition = new List<Vector3>();
	protected List<Vector3>     cursorMaxPosition = new List<Vector3>();

	protected ButtonCursorAnimationState animationState;
	protected float midCursorMoveValue;
	protected float maxCursorMoveValue;
	protected float cursorAnimateDelay;
	protected float timeElapsed;
	private bool temp = true;

	private Transform DEFAULT_PARENT;

	private void Awake()
	{
		animationState = ButtonCursorAnimationState.NONE;
		cursorAnimateDelay = 0.2f;
		cursorDefaultPosition = new List<Vector3>();
		cursorMidPosition = new List<Vector3>();
		cursorMaxPosition = new List<Vector3>();
		
		// A negative mid value pulls corners inward and a positive max value pushes them outward,
		// by 1 unit on each axis.
		midCursorMoveValue = -1f;
		maxCursorMoveValue = 1f;
		cursorAnimateDelay = 0.2f;

        DEFAULT_PARENT = transform.parent;
	}

	public virtual void ChemistButtonCursorUpdate()
	{
		// Skips animation until SetCursorTarget has filled all three position lists.
		if (cursorDefaultPosition.Count < 4 ||
			cursorMidPosition.Count < 4 ||
			cursorMaxPosition.Count < 4) { return; }

		// Counts down in unscaled time, so the pulse continues while the game is paused.
		timeElapsed -= Time.unscaledDeltaTime;
		switch(animationState)
		{
			// One full loop takes four steps, 0.8 s at the 0.2 s default.
			case ButtonCursorAnimationState.MOVE_1:
				if(timeElapsed <= 0f)
				{
					for(int i=0; i<4; i++) 
					{ 
						cursorSpriteList[i].transform.localPosition = cursorMidPosition[i];
						timeElapsed = cursorAnimateDelay;
					}
					animationState = ButtonCursorAnimationState.MOVE_2;
				}
				break;

			case ButtonCursorAnimationState.MOVE_2:
				if (timeElapsed <= 0f) 
				{
					for(int i=0; i<4; i++)
					{
						cursorSpriteList[i].transform.localPosition = cursorDefaultPosition[i];
						timeElapsed = cursorAnimateDelay;
					}
					animationState = ButtonCursorAnimationState.MOVE_3;
				}
				break;

			case ButtonCursorAnimationState.MOVE_3:
				if (timeElapsed <= 0f) 
				{
					for(int i=0; i<4; i++) 
					{
						cursorSpriteList[i].transform.localPosition = cursorMaxPosition[i];
						timeElapsed = cursorAnimateDelay;
					}
					animationState = ButtonCursorAnimationState.MOVE_4;
				}
				break;
			case ButtonCursorAnimationState.MOVE_4:
				if (timeElapsed <= 0f) 
				{
					for(int i=0; i<4; i++)
					{
						cursorSpriteList[i].transform.localPosition = cursorDefaultPosition[i];
						timeElapsed = cursorAnimateDelay;                        
					}
					animationState = ButtonCursorAnimationState.MOVE_1;
				}
				break;
			case ButtonCursorAnimationState.NONE:
				break;
		}
	}

	public virtual void SetCursorTarget(ChemistCustomButton _button)
	{
		if (!temp) { return; }
        Show();
		// A null button still calls Show first, then deactivates the cursor.
		if(_button == null)
		{
			gameObject.SetActive(false);
			return;
		}
		else
		{
			gameObject.SetActive(true);
		}

        Vector3 size = _button.GetButtonsize;
        Vector3 buttonPosition = StaticParameter.VECTOR_ZERO;
		Vector3 newPosition = StaticParameter.VECTOR_ZERO;

		// The cursor is placed at z -20 relative to its new parent button.
		newPosition.z = CURSOR_POSITION_Z;

        //left - top
        buttonPosition.x = -size.x / 2;
        buttonPosition.y = size.y / 2;
        cursorSpriteList[0].transform.localPosition = buttonPosition;

        //right - top
        buttonPosition.x = size.x / 2;
        buttonPosition.y = size.y / 2;
        cursorSpriteList[1].transform.localPosition = buttonPosition;

		//left - down
		buttonPosition.x = -size.x / 2;
		buttonPosition.y = -size.y / 2;
        cursorSpriteList[2].transform.localPosition = buttonPosition;

		//right - down
		buttonPosition.x = size.x / 2;
		buttonPosition.y = -size.y / 2;
        cursorSpriteList[3].transform.localPosition = buttonPosition;

		// Fills the lists only once; later calls overwrite the entries in place.
		if (cursorDefaultPosition.Count <= 0)
		{
			for (int i = 0; i < 4; i++)
			{
				cursorDefaultPosition.Add(cursorSpriteList[i].transform.localPosition);
				cursorMidPosition.Add(cursorSpriteList[i].transform.localPosition);
				cursorMaxPosition.Add(cursorSpriteList[i].transform.localPosition);
			}
		}

		Vector3 pos = StaticParameter.VECTOR_ZERO;
		cursorDefaultPosition[0] = cursorSpriteList[0].transform.localPosition;
		cursorDefaultPosition[1] = cursorSpriteList[1].transform.localPosition;
		cursorDefaultPosition[2] = cursorSpriteList[2].transform.localPosition;
		cursorDefaultPosition[3] = cursorSpriteList[3].transform.localPosition;

        //left-top
		pos = cursorDefaultPosition[0];
		// With the 20×10 example, left-top moves to (-9, 4) in the mid position and (-11, 6) in
		// the max position.
		pos.x = pos.x - midCursorMoveValue;
		pos.y = pos.y + midCursorMoveValue;
		cursorMidPosition[0] = pos;

        //right-top
        pos = cursorDefaultPosition[1];
        pos.x = pos.x + midCursorMoveValue;
        pos.y = pos.y + midCursorMoveValue;
        cursorMidPosition[1] = pos;

        //left-down
        pos = cursorDefaultPosition[2];
        pos.x = pos.x - midCursorMoveValue;
        pos.y = pos.y - midCursorMoveValue;
        cursorMidPosition[2] = pos;

        //right-down
        pos = cursorDefaultPosition[3];
        pos.x = pos.x + midCursorMoveValue;
        pos.y = pos.y - midCursorMoveValue;
        cursorMidPosition[3] = pos;

        //left-top
		pos = cursorDefaultPosition[0];
		pos.x = pos.x - maxCursorMoveValue;
		pos.y = pos.y + maxCursorMoveValue;
		cursorMaxPosition[0] = pos;

        //right-top
        pos = cursorDefaultPosition[1];
        pos.x = pos.x + maxCursorMoveValue;
        pos.y = pos.y + maxCursorMoveValue;
        cursorMaxPosition[1] = pos;

        //left-down
        pos = cursorDefaultPosition[2];
        pos.x = pos.x - maxCursorMoveValue;
        pos.y = pos.y - maxCursorMoveValue;
        cursorMaxPosition[2] = pos;

        //right-down
        pos = cursorDefaultPosition[3];
        pos.x = pos.x + maxCursorMoveValue;
        pos.y = pos.y - maxCursorMoveValue;
        cursorMaxPosition[3] = pos;

        // Becomes a child of the button, so the cursor follows the button as it moves.
        transform.SetParent(_button.transform);
		transform.localPosition = newPosition;

		if(animationState == ButtonCursorAnimationState.NONE)
		{
			animationState = ButtonCursorAnimationState.MOVE_1;
		}

		// The first step fires one delay after targeting.
		timeElapsed = cursorAnimateDelay;
	}

    public void Show()
	{
		animationState = ButtonCursorAnimationState.MOVE_1;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		animationState = ButtonCursorAnimationState.NONE;
		gameObject.SetActive(false);
	}

    public bool active
	{
		set
		{
			if (value == true)
			{
				Show();
                temp = true;
			}
			else
			{
				Hide();
                // Returns to the parent recorded in Awake, and blocks SetCursorTarget until active
                // is set true again.
                transform.SetParent(DEFAULT_PARENT);
				temp = false;
			}
		}
	}
}
