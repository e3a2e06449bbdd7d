using UnityEngine;

/// <summary>
/// Animates the displayed value in whole steps toward a target. The owner calls ChemistBarUpdate
/// each frame. Init must run first, because every position divides by maxValue.
/// </summary>
public class ChemistBarUI : MonoBehaviour
{
	private enum BarUIAnimationState
	{
		NONE, BAR_GOES_UP, REDUCE_BAR_FLASH, BAR_GOES_DOWN, UPDATING
	}

	[SerializeField]	
	protected tk2dSlicedSprite fillBar;
	protected tk2dSprite warningBar; //체력 낮음 경고 이미지
	protected tk2dTextMesh maxValueText; //최대체력
	protected tk2dTextMesh currentValueText; //현재 체력
	[SerializeField]
	protected GameObject maskingBar; //체력 바
	[SerializeField]
	protected GameObject contentMaskingBar; //현재 체력

	private Vector3 maskingBarPosition; //체력바 최대 위치

	//체력
	private float maxValue;
	private float currentValue; //현재 체력
	private float targetValue; //해야하는 세팅
	private float updateValue; //업데이트 수치
	private float modifyValue;

	//바 크기
	private Vector2 barDimension;
	private float barDefaultWidth;

	[SerializeField]
	private Color warningColor;

	//bar state
	private BarUIAnimationState animationState;

	//flash warning ( UI ) - 체력 깎일때
	private bool onWarningState;
	private bool warningBarState;
	private float warningDelay;

	//flash state
	private float timeElapsed;

	private Color warningWithAlpha;
	private Color warningZeroAlpha;
	
	//temp
	[SerializeField]
	private float temp;

	[SerializeField]
	private RegenBarParallax regenBarParalax; //체력 회복용 파라랙스 [리젠 게이트 용] 

	//Bar start update
	public void Init(int _value)
	{
		maxValue = _value;
		currentValue = _value;
		targetValue = _value;
		updateValue = _value;
		barDimension = fillBar.dimensions;
		barDefaultWidth = barDimension.x;

		warningWithAlpha = warningColor;
		warningZeroAlpha = warningColor;
		warningZeroAlpha.a = 0f;

		SetContentBar();
		SetReduceBar();
	}

	public void ChangeBarValue(int _value)
	{
		// Requests add up in updateValue, clamped to 0..maxValue, so a change made during an
		// animation aims at the combined total.
		updateValue = Mathf.Clamp(updateValue + _value, 0f, maxValue);
		targetValue = updateValue;
		
		// Step is one fifteenth of the gap, rounded, so a change takes about 15 updates. Example:
		// a gap of 45 gives 3, and a gap of 7 rounds to 0, then is raised to 1 below.
		modifyValue = Mathf.RoundToInt((targetValue - currentValue) / 15f);
		modifyValue = Mathf.Abs(modifyValue);

		if (Mathf.RoundToInt(targetValue) <= 0) { targetValue = 0; }
		else if (Mathf.RoundToInt(targetValue) >= maxValue) { targetValue = maxValue; }

		//damage anmi start
		if (modifyValue <= 0) { modifyValue = 1; }

		// On a decrease the content bar jumps to the target at once. The reduce bar holds for 0.2
		// s, then slides down.
		if (targetValue < currentValue) //target이 현재 ui 수치보다 작으면
		{
			animationState = BarUIAnimationState.REDUCE_BAR_FLASH;
			timeElapsed = 0f;

			SetContentBar();
		}
		else
		{
			animationState = BarUIAnimationState.BAR_GOES_UP;
		}
	}

	public virtual void ChemistBarUpdate()
	{
		switch(animationState)
		{
			//수치 갱신	                
			case BarUIAnimationState.UPDATING:      //체력 초기 세팅
				currentValue += Mathf.RoundToInt(modifyValue);
				if(currentValue - targetValue == 0)
				{
					currentValue = targetValue;
					animationState = BarUIAnimationState.NONE;
				}
				break;

			case BarUIAnimationState.BAR_GOES_UP:
				currentValue += Mathf.RoundToInt(modifyValue);
				// The step can overshoot, so the value is clamped to the target.
				if (currentValue >= targetValue)
				{
					currentValue = targetValue;
					animationState = BarUIAnimationState.NONE;

					SetReduceBar();
				} //최대 도달 시 값 고정

				UpdateContentBar();
				break;

			case BarUIAnimationState.REDUCE_BAR_FLASH:
				timeElapsed += Time.deltaTime;
				if (timeElapsed >= 0.2f)
				{
					timeElapsed = 0f;
					animationState = BarUIAnimationState.BAR_GOES_DOWN;
				}
				break;

			case BarUIAnimationState.BAR_GOES_DOWN:
				currentValue -= Mathf.RoundToInt(modifyValue);

				if (currentValue <= targetValue)
				{
					currentValue = targetValue;
					animationState = BarUIAnimationState.NONE;
				}

				UpdateReduceBar();
				break;

			// nothing
			case BarUIAnimationState.NONE:      //체력 변동이 없을 때	
				break;
		}

		//warning bar 깜빡임 체크
		if (onWarningState)
		{
			// While warning, alpha toggles every 0.2 s.
			warningDelay += Time.deltaTime;
			if (warningDelay > 0.2f)
			{
				if (warningBarState)
				{
					warningBar.color = warningZeroAlpha;
					warningBarState = false;
				}
				else
				{
					warningBar.color = warningWithAlpha;
					warningBarState = true;
				}
				warningDelay = 0f;
			}
		}
	}

	protected virtual void UpdateContentBar()
	{
		//현재 체력과 최대 체력 비율로 체력바 위치 정한다. (최대 체력의 70퍼센트일 경우 체력바의 70퍼센트 위치와 같게 됨)
		float currentValuePos = (currentValue / maxValue) * barDefaultWidth;
		maskingBarPosition.x = currentValuePos - 20f;
		maskingBarPosition.z = 0f;
		contentMaskingBar.transform.localPosition = maskingBarPosition;

		// Uses targetValue, so the warning colour switches as soon as the animation starts, at 20
		// percent or below.
		if ((targetValue / maxValue) > 0.2f)
		{
			currentValueText.color = StaticParameter.DEFAULT_COLOR;
			onWarningState = false;
		}
		else                    
		{
			currentValueText.color = warningColor;
			onWarningState = true;
		}
		currentValueText.text = Mathf.RoundToInt(currentValue).ToString();
	}

	protected virtual void UpdateReduceBar()
	{
		float value = (currentValue / maxValue) * barDefaultWidth;
		//체력바의 이전 체력보다 줄어든 길이만큼을 떼서 전체 길이를 다시 설정해주고
		//content bar는 바로 현 체력의 위치로 갱신된다.
		maskingBarPosition.x = value - 20f;
		maskingBarPosition.z = 10f;
		maskingBar.transform.localPosition = maskingBarPosition;

		if ((targetValue / maxValue) > 0.2f)
		{
			currentValueText.color = StaticParameter.DEFAULT_COLOR;
			onWarningState = false;
		}
		else
		{
			currentValueText.color = warningColor;
			onWarningState = true;
		}

		currentValueText.text = Mathf.RoundToInt(currentValue).ToString();
	}

	protected virtual void SetContentBar()
	{
		float value = (targetValue / maxValue) * barDefaultWidth;
		maskingBarPosition.x = value - 20f;
		maskingBarPosition.z = 0f;
		contentMaskingBar.transform.localPosition = maskingBarPosition;
	}

	protected virtual void SetReduceBar()
	{
		float value = (targetValue / maxValue) * barDefaultWidth;
		maskingBarPosition.x = value - 20f;
		maskingBarPosition.z = 10f;
		maskingBar.transform.localPosition = maskingBarPosition;
	}

	protected virtual void RegenAnimation()
	{

	}
}
