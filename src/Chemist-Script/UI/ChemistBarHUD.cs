/*
 * Draws one HP or stamina bar for the player and animates its changes by sliding a tk2dUIMask over
 * the fill sprite. Init reads the player's stats and calls SetBar to size the frame, fill,
 * overlay, mask and warning frame from the stat maximum. OnValueChange then starts either a HEAL
 * tween or a DELAY-then-UPDATE sequence that shows a damage segment. The caller must run
 * BarHUDUpdate each frame to advance that state. The tweens and SetBar share maskPos, startY,
 * destY, timeElapsed and stateLength, so a new change restarts from wherever the mask currently
 * sits.
 */
using UnityEngine;

public class ChemistBarHUD : MonoBehaviour
{
	/// <summary>
	/// Each value point maps to 0.5 bar units, so 100 HP gives a 50-unit fill. SetBar,
	/// ValueIncrease and ValueDecrease all scale through this constant, so changing it rescales the
	/// bar size and the mask targets together.
	/// </summary>
	private const float BAR_SIZE_MULTIPLIER = 0.5f;
	/// <summary>
	/// Padding added to the frame on each horizontal end, and added once to the mask's starting
	/// position.
	/// </summary>
	private const float BAR_FRAME_HEAD = 2f;
	/// <summary>
	/// Subtracted only from the fill height of vertical bars.
	/// </summary>
	private const float MASK_FRAME_OFFSET = 4f;
	private const float WARNING_WIDTH_OFFSET = 4f;
	/// <summary>
	/// Seconds the bright overlay stays visible after a HEAL or EXPAND animation ends. A LeanTween
	/// value tween is used purely as a timer for this.
	/// </summary>
	private const float BRIGHTNESS_DELAY = 0.3f;
	private const float MASK_Z_POS = -2f;

	[SerializeField] private float WARNING_BLINK_DELAY = 0.15f;

	private enum BarState
	{
		NONE, DELAY, UPDATE, HEAL, EXPAND
	}
	private enum BarType
	{
		HP, STAMINA
	}

	[SerializeField] private BarType barType;
	private BarState animationState;
	
	[SerializeField] private tk2dUIMask maskObject;
	[SerializeField] private tk2dSlicedSprite frame;	//프레임
	[SerializeField] private tk2dSlicedSprite fill;		//채울 색깔
	[SerializeField] private tk2dSlicedSprite overlay;  //밝은 색깔
	[SerializeField] private tk2dSlicedSprite damage;		//데미지 색깔
	[SerializeField] private tk2dSlicedSprite warningFrame;	//경고 프레임

	private int maxValue;
	private int currentValue;
	private bool onWarning;

	//Brightness values
	private Vector3 maskPos;
	private Vector3 damagePos;

	//size, width values
	private Vector2 frameDimensions;
	private Vector2 fillDimensions;
	/// <summary>
	/// Meaning depends on the state. In UPDATE, destY is the absolute mask target. In HEAL, it is
	/// an offset added to startY. EXPAND ignores it, and there startY holds the starting frame
	/// width.
	/// </summary>
	private float destY;
	private float startY;
	private float maskStart;
	private float fillStart;
	private float timeElapsed;
	private float stateLength;
	private float warningBlinkElapsed;

	[SerializeField]
	private bool isVertical = false;

	private PlayerCharacter player;
    private CharacterStatus playerStatus;

	[SerializeField] private AudioEnum.SFXID recoverySFX;

	private void Awake()
	{
		// Fixed starting frame size; SetBar later overwrites the length from the stat maximum.
		frameDimensions = new Vector2(90, 11f);
		frame.dimensions = frameDimensions;
	}

	//Bar start update
	public void Init()
	{
		// Init must run after the player exists and before OnValueChange or BarHUDUpdate, since
		// both dereference player and playerStatus.
		player = World.GET_PLAYER;
        playerStatus = player.characterStatus;

		if (barType == BarType.HP) { SetBar(playerStatus.maxHealth); }
		if (barType == BarType.STAMINA) { SetBar(playerStatus.maxStamina);	}

		animationState = BarState.NONE;
		// Caches the mask position SetBar just placed, so the first tween starts from it.
		maskPos = maskObject.transform.localPosition;
	}

	//increase animation
	public void BarHUDUpdate(float _warningDelay = 0f)
	{
		// Uses unscaled time so the bar still animates when Time.timeScale is zero. timeOut is
		// clamped so the last tween sample lands exactly on the end value.
		timeElapsed += Time.unscaledDeltaTime;
		float timeOut = Mathf.Min(timeElapsed, stateLength);

		switch (animationState)
		{
			case BarState.NONE:
				break;

			// Waits stateLength (0.2 s from ValueDecrease) with the damage segment visible, then
			// resets the timer and hands over to UPDATE, which reuses the same stateLength.
			case BarState.DELAY:
				if (timeElapsed >= stateLength)
				{
					animationState = BarState.UPDATE;
					timeElapsed = 0f;
				}
				break;

			case BarState.UPDATE:
				// The change passed is destY - startY because destY is absolute in this state.
				if (isVertical) { maskPos.y = (float)Tweening.Linear(timeOut, startY, destY - startY, stateLength); }
				else { maskPos.x = (float)Tweening.Linear(timeOut, startY, destY - startY, stateLength); }
				if (timeElapsed >= stateLength)
				{
					animationState = BarState.NONE;
					timeElapsed = 0f;
					// RefreshBar hides the damage segment and resyncs currentValue with the live
					// stat.
					RefreshBar();
				}
				maskObject.transform.localPosition = maskPos;
				break;
				
			case BarState.HEAL:
				// Here destY is already the offset, so it is passed directly as the change.
				if (isVertical) { maskPos.y = (float)Tweening.Linear(timeOut, startY, destY, stateLength); }
				else { maskPos.x = (float)Tweening.Linear(timeOut, startY, destY, stateLength); }
				if (timeElapsed >= stateLength)
				{
					// Snaps to the exact end so float error from the tween cannot leave the mask
					// short.
					if (isVertical) { maskPos.y = startY + destY; }
					else { maskPos.x = startY + destY; }
					timeElapsed = 0f;
					animationState = BarState.NONE;
					LeanTween.value(0f, 1f, BRIGHTNESS_DELAY).setOnComplete(() => { overlay.gameObject.SetActive(false); });

					RefreshBar();
				}
				maskObject.transform.localPosition = maskPos;
				break;

			case BarState.EXPAND:
				// Grows the frame, fill and mask x by a fixed 10 units each, starting from the
				// snapshots BarExpand took.
				frameDimensions.x = (float)Tweening.Linear(timeOut, startY, 10, stateLength);
				fillDimensions.x = (float)Tweening.Linear(timeOut, fillStart, 10, stateLength);
				maskPos.x = (float)Tweening.Linear(timeOut, maskStart, 10, stateLength);

				//since the length of prefab is 10, set boundary as 10
				if (timeElapsed >= stateLength)
				{
					animationState = BarState.NONE;
					timeElapsed = 0f;
					LeanTween.value(0f, 1f, BRIGHTNESS_DELAY).setOnComplete(() => { overlay.gameObject.SetActive(false); });
				}

				frame.dimensions = frameDimensions;
				fill.dimensions = fillDimensions;
				overlay.dimensions = fillDimensions;
				maskObject.transform.localPosition = maskPos;
				break;
		}
	}

	//First set bar
	public void SetBar(int _value)
	{
		//converting value int value to float
		float setValue = (float)_value;

		//scale the value to the bar size
		setValue = setValue * BAR_SIZE_MULTIPLIER;

		// Example, horizontal with a max of 100: setValue 50, fill 50, frame 54 (50+2+2), mask
		// width 104 ((50+2)*2), mask x 52.
		Vector2 frameNewDimension = frame.dimensions;
		Vector2 fillNewDimension = fill.dimensions;
		Vector2 newWarningFrameWidth = warningFrame.dimensions;
		Vector2 newMaskDimension = maskObject.size;
		
		//Set every frame and thickness with given value
		if (isVertical)
		{
			fillNewDimension.y = setValue - MASK_FRAME_OFFSET;
			frameNewDimension.y = setValue + BAR_FRAME_HEAD;
		}
		else
		{
			fillNewDimension.x = setValue;
			frameNewDimension.x = setValue + BAR_FRAME_HEAD + BAR_FRAME_HEAD;
			newMaskDimension.x = (setValue + BAR_FRAME_HEAD) * 2;
		}

		//set size and bring them immediately
		frame.dimensions = frameNewDimension;
		// Forced rebuilds make the new sizes take effect this frame.
		frame.ForceBuild();

		maskObject.size = newMaskDimension;
		maskObject.Build();
		
		fill.dimensions = fillNewDimension;
		fill.ForceBuild();
		overlay.dimensions = fillNewDimension;
		overlay.ForceBuild();
		
		//Mask Objectd's position will be "0" at the begining
		startY = 0f;
		destY = 0f;

		Vector3 newPos = maskObject.transform.localPosition;
		if (isVertical)
		{
			newPos.y = setValue;
		}	//to set the mask pos point to be zero
		else
		{
			newPos.x = setValue + BAR_FRAME_HEAD;
		}

		maskObject.transform.localPosition = newPos;
		damage.gameObject.SetActive(false);

		// SetBar always assumes a full bar: current equals max.
		maxValue = _value;
		currentValue = _value;

		//restore initial value for warning frame
		newWarningFrameWidth.x = fillNewDimension.x;
		warningFrame.dimensions = newWarningFrameWidth;
		warningFrame.ForceBuild();
		onWarning = false;
		warningFrame.gameObject.SetActive(false);

		// Resyncs maskPos so the next increase or decrease tweens from the new position.
		maskPos = maskObject.transform.localPosition;
	}

	//refresh hp bar with value
	private void RefreshBar()
	{
		int curChemHP = 0;
		int curMaxHP = 0;

		if (barType == BarType.HP) { curChemHP = player.characterStatus.curHealth; curMaxHP = player.characterStatus.maxHealth; }
		if (barType == BarType.STAMINA) { curChemHP = player.characterStatus.curStamina; curMaxHP = player.characterStatus.maxStamina; }

		//data_2 : Set damage as 0...( Sets dimensions to 0 and turns the damage bar off)
		Vector2 dimension = damage.dimensions;
		dimension.x = 0f;
		damage.dimensions = dimension;
		damage.gameObject.SetActive(false);
		
		//Store currentValue for next update
		currentValue = curChemHP;
	}

	//To update hp bar
	public void OnValueChange(int _value)
	{
		// Zero counts as an increase, so it plays the heal animation and the recovery sound.
		if (_value >= 0) { ValueIncrease(_value); }
		else { ValueDecrease(_value); }

		// Warning turns on at or below 30% of the stat and is shown steadily here; the percent is
		// read from the status, not from the bar.
		if (barType == BarType.HP) { onWarning = (playerStatus.GetHealthPercent <= 30f); }
		if (barType == BarType.STAMINA) { onWarning = (playerStatus.GetStaminaPercent <= 30f); }

		warningFrame.gameObject.SetActive(onWarning);
	}

	private void ValueIncrease(int _value)
	{
		int curChemHP = 0;
		int curMaxHP = 0;

		// Both increase and decrease reload current and max from the status instead of trusting
		// the cached fields, so the bar follows stat changes made elsewhere.
		if (barType == BarType.HP)
		{
			curChemHP = player.characterStatus.curHealth;
			curMaxHP = player.characterStatus.maxHealth;
			currentValue = curChemHP;
			maxValue = curMaxHP;
		}

		if (barType == BarType.STAMINA)
		{
			curChemHP = player.characterStatus.curStamina;
			curMaxHP = player.characterStatus.maxStamina;
			currentValue = curChemHP;
			maxValue = curMaxHP;
		}

		// Example: status current 60, _value 20, max 100 gives 80; anything past max is capped to
		// max.
		currentValue += _value;
		if (currentValue >= maxValue) { currentValue = maxValue; }
		
		if(curChemHP >= curMaxHP) { _value = 0; }
		if (curChemHP + _value > curMaxHP) { _value = curMaxHP - curChemHP; }

		//set bar position
		startY = isVertical ? maskPos.y : maskPos.x;
		// Offset, not absolute. Continuing the example: target 80*0.5 = 40; with the mask at 30,
		// destY is 10 and HEAL tweens 30→40 over 0.2 s.
		destY = (currentValue * BAR_SIZE_MULTIPLIER) - startY;

		//set mask's width as before value -> go to new value
		Vector3 newPos = maskObject.transform.localPosition;
		if (isVertical) { newPos.y = startY; }
		else { newPos.x = startY; }
		maskObject.transform.localPosition = newPos;

		maskPos = newPos;

		//set damage bar position as 0 : hide
		Vector2 dimension = damage.dimensions;
		dimension.x = 0f;
		damage.dimensions = dimension;
		damage.gameObject.SetActive(false);

		timeElapsed = 0f;
		stateLength = 0.2f;

		// The overlay stays on until BRIGHTNESS_DELAY after HEAL finishes.
		animationState = BarState.HEAL;
		overlay.gameObject.SetActive(true);

		Chemist_SFX.PLAY_SFX_UI(recoverySFX);
	}

	private void ValueDecrease(int _value)
	{
		Vector2 newDamage = damage.dimensions;

		int curChemHP = 0;
		int curMaxHP = 0;

		if (barType == BarType.HP)
		{
			curChemHP = player.characterStatus.curHealth;
			curMaxHP = player.characterStatus.maxHealth;
			currentValue = curChemHP;
			maxValue = curMaxHP;
		}

		if (barType == BarType.STAMINA)
		{
			curChemHP = player.characterStatus.curStamina;
			curMaxHP = player.characterStatus.maxStamina;
			currentValue = curChemHP;
			maxValue = curMaxHP;
		}
		// An empty stat is clamped to 0 and nothing animates.
		if (currentValue <= 0) { currentValue = 0; return; }

		currentValue -= Mathf.Abs(_value);

		//data_1 : Show and modify damage bar size based on _value
		newDamage.x += Mathf.Abs(_value) * BAR_SIZE_MULTIPLIER;
		damage.gameObject.SetActive(true);
		damage.dimensions = newDamage;

		damagePos = damage.transform.localPosition;
		// Example: status current 50, _value -10 gives currentValue 40. The damage segment moves
		// to x 20 and widens by 5, and the mask later tweens to 20.
		damagePos.x = currentValue * BAR_SIZE_MULTIPLIER;
		damage.transform.localPosition = damagePos;

		//to get the initial mask position = maskPos.x, and the target position = currentValue (after the update value)
		startY = isVertical ? maskPos.y : maskPos.x;
		// Absolute target, taken from the damage x even for vertical bars.
		destY = damagePos.x;
		timeElapsed = 0f;
		stateLength = 0.2f;

		animationState = BarState.DELAY;
	}

	private void LowBarWarning(float _warningDelay)
	{
		// Each call with a non-positive delay flips the warning frame's visibility.
		if(_warningDelay <= 0)
		{
			bool warningState = warningFrame.gameObject.activeInHierarchy;
			warningFrame.gameObject.SetActive(!warningState);
		}
	}

	////////////// Extra  ////////////// 
	//Expand HP bar
	public void BarExpand()
	{
		frameDimensions = frame.dimensions;
		fillDimensions = fill.dimensions;
		startY = frameDimensions.x;
		// EXPAND uses a literal 10 rather than this value.
		destY = 10f;
		fillStart = fillDimensions.x;
		maskStart = maskPos.x;
		timeElapsed = 0f;
		stateLength = 0.5f;

		animationState = BarState.EXPAND;
		// The overlay stays on until BRIGHTNESS_DELAY after EXPAND ends.
		overlay.gameObject.SetActive(true);
	}
}
