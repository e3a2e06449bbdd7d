/*
 * Hold-to-skip button for events. While the button is held, a per-frame update fills a progress
 * bar; once the hold passes one second, the button locks and raises OnSkipComplete. Releasing
 * early drains the bar at the same rate until it resets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventSkipButtonHint : MonoBehaviour
{
	private enum SkipButtonState
	{
		NONE,
		IDLE,
		HOLD,
		DISABLE
	}

	private const float SKIP_HOLD_DURATION = 1f;

	private readonly Color SKIP_BUTTON_HOLD_COLOR = new Color(0.8f, 0.8f, 0.8f);

	private readonly Vector3 SKIP_BUTTON_HOLD_SCALE = new Vector3(1f, 0.9f, 1f);

	private EventSkipButtonHint.SkipButtonState skipButtonState;

	[SerializeField]
	private tk2dSprite buttonSprite;

	[SerializeField]
	private GameObject disableSprite;

	[SerializeField]
	private GameObject hintTextContainer;

	[SerializeField]
	private Image progressBar;

	private float skipHold;

	public EventHandler OnSkipComplete;

	public bool active
	{
		set
		{
			base.gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// Resets the hold state and shows either the blocked visuals or the hint visuals. A disabled
	/// button stays in DISABLE until Set is called again.
	/// </summary>
	public void Set(bool _disableSkip)
	{
		ResetSkipButton();
		disableSprite.SetActive(_disableSkip);
		hintTextContainer.SetActive(!_disableSkip);
		if (_disableSkip)
		{
			skipButtonState = EventSkipButtonHint.SkipButtonState.DISABLE;
		}
		active = true;
	}

	private void ResetSkipButton()
	{
		skipHold = 0f;
		progressBar.fillAmount = 0f;
		buttonSprite.color = StaticParameter.DEFAULT_COLOR;
		((Component)buttonSprite).transform.localScale = StaticParameter.VECTOR_ONE;
		skipButtonState = EventSkipButtonHint.SkipButtonState.NONE;
	}

	/// <summary>
	/// The owner drives this each frame. For example, holding for 0.6 s gives a fill of 0.6; after
	/// release the bar drains over 0.6 s and then resets to NONE.
	/// </summary>
	public void SkipHintButtonUpdate()
	{
		if (skipButtonState == EventSkipButtonHint.SkipButtonState.DISABLE)
		{
			return;
		}
		switch (skipButtonState)
		{
		case EventSkipButtonHint.SkipButtonState.IDLE:
			skipHold -= Time.deltaTime;
			break;
		case EventSkipButtonHint.SkipButtonState.HOLD:
			skipHold += Time.deltaTime;
			break;
		default:
			return;
		case EventSkipButtonHint.SkipButtonState.NONE:
			break;
		}
		// In NONE the hold value is 0, so every frame lands in ResetSkipButton.
		if (skipHold > 0f)
		{
			progressBar.fillAmount = skipHold;
			// Compares against the one-second limit. The state becomes DISABLE before the event
			// fires, so later frames and input are ignored.
			if (skipHold > 1f)
			{
				skipButtonState = EventSkipButtonHint.SkipButtonState.DISABLE;
				OnSkipComplete(this, EventArgs.Empty);
			}
		}
		else
		{
			ResetSkipButton();
		}
	}

	public void OnSkipButtonHold()
	{
		if (skipButtonState != EventSkipButtonHint.SkipButtonState.DISABLE)
		{
			buttonSprite.color = SKIP_BUTTON_HOLD_COLOR;
			((Component)buttonSprite).transform.localScale = SKIP_BUTTON_HOLD_SCALE;
			skipButtonState = EventSkipButtonHint.SkipButtonState.HOLD;
		}
	}

	public void OnSkipButtonRelease()
	{
		if (skipButtonState != EventSkipButtonHint.SkipButtonState.DISABLE)
		{
			buttonSprite.color = StaticParameter.DEFAULT_COLOR;
			((Component)buttonSprite).transform.localScale = StaticParameter.VECTOR_ONE;
			skipButtonState = EventSkipButtonHint.SkipButtonState.IDLE;
		}
	}
}
