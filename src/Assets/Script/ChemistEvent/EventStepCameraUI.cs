/*
 * Shows the map intro text after uiDelay real-time seconds, independent of time scale. The step's
 * own completion is started before that wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventStepCameraUI : EventStepCamera {
	private float uiDelay;
	private string text;

	public override void DoAction() {
		ChemistEventPlayer.Instance.StartCoroutine(DelayUI(text, uiDelay));
	}
	
	public override void Set(ChemistEventStep step) {
		base.Set(step);
		uiDelay = step.eventCameraUIDelay;
		text = step.eventCameraUIText;
		// Set resets delay, and DelayUI later adds uiDelay to it. With a wait time of 1 and a
		// uiDelay of 0.5, delay becomes 2 + 1 + 0.5 = 3.5.
		delay = 2 + step.eventWaitTime;
	}

	private IEnumerator DelayUI(string text, float delayUI) {
		delay += delayUI;
		base.DoAction();
		yield return new WaitForSecondsRealtime(delayUI);
		UIManager.MAP_EVENT_INTRO.Call(text);
	}
}
