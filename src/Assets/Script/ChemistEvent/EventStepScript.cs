/*
 * Hands the step to a script object: the script receives base.DoAction as its completion callback
 * and is then started. The callback is set first, so a script that finishes synchronously inside
 * DoAction can still end the step.
 */
using UnityEngine;

public class EventStepScript : EventStep {
	private ChemistEventScriptActionBase script;
	
	public override void DoAction() {
		script.SetOnActionDone(base.DoAction);
		script.DoAction();
	}

	public override void Set(ChemistEventStep step) {
		base.Set(step);
		script = step.GetEventScriptObject;
	}
}
