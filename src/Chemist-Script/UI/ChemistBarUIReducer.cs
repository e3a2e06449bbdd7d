/*
 * Plays a short "chip" effect on one sprite. Set places and sizes it, then BarReducerUpdate,
 * called each frame, waits 0.05 s and fades it over 0.15 s. During the fade it darkens the color,
 * lowers alpha and lifts it 5 units, then deactivates itself.
 */
using UnityEngine;

public class ChemistBarUIReducer : MonoBehaviour 
{
	private enum BarReducerAnimationState
	{
		NONE, DELAY, FADE_OUT
	}
	
	[SerializeField] private tk2dSlicedSprite barReduceSprite;

	public bool isActive;

	private BarReducerAnimationState animationState;
	private float timeElapsed;
	private float stateLength;
	private Color defaultColor;
	private Color modifyColor;
	private Vector3 defaultPosition;
	private Vector3 modifyPosition;

	private void Awake()
	{
		// Captured once so every Set restarts from the sprite's original color.
		defaultColor = barReduceSprite.color;
		animationState = BarReducerAnimationState.NONE;
		isActive = false;
	}

	public void BarReducerUpdate()
	{
		if (!isActive) { return; }

		timeElapsed += Time.deltaTime;

		float timeOut = Mathf.Min(timeElapsed, stateLength);
		//색 -> 사라짐 + 떠오름

		switch (animationState)
		{
			case BarReducerAnimationState.NONE:
				break;
			case BarReducerAnimationState.DELAY:
				// Waits a literal 0.05 s; the 0.1 s stateLength from Set only clamps timeOut here.
				if (timeElapsed >= 0.05f)
				{
					timeElapsed = 0f;
					stateLength = 0.15f;
					animationState = BarReducerAnimationState.FADE_OUT;
				}
				break;
			case BarReducerAnimationState.FADE_OUT:
				//색 밝기
				modifyColor.r = (float)Tweening.CubicEaseOut(timeOut, defaultColor.r, -0.3f, stateLength);
				modifyColor.g= (float)Tweening.CubicEaseOut(timeOut, defaultColor.g, -0.3f, stateLength);
				modifyColor.b = (float)Tweening.CubicEaseOut(timeOut, defaultColor.b, -0.3f, stateLength);

				//아래로 사라지는 거
				modifyColor.a = (float)Tweening.CubicEaseIn(timeOut, defaultColor.a, -1f, stateLength);
				//체력바 올라가는거
				modifyPosition.y = (float)Tweening.CubicEaseOut(timeOut, defaultPosition.y, 5, stateLength);

				if (timeElapsed >= stateLength)
				{
					animationState = BarReducerAnimationState.NONE;
					// Clearing isActive makes later updates return at once until Set is called
					// again.
					isActive = false;
				}
                transform.localPosition = modifyPosition;
				barReduceSprite.color = modifyColor;
				break;

		}
	}
	public void Set(Vector2 _dimensions, Vector3 _position)
	{
		transform.localPosition = _position;
		defaultPosition = _position;
		modifyPosition = _position;

		barReduceSprite.dimensions = _dimensions;
		barReduceSprite.color = defaultColor;

		isActive = true;
		timeElapsed = 0f;
		stateLength = 0.1f;

		animationState = BarReducerAnimationState.DELAY;
	}
}
