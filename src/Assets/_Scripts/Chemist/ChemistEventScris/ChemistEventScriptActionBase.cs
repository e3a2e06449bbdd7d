/*
 * Base for event-script actions. A runner sets the done callback, resets the action with
 * SetInitialAction, then calls DoAction. The action reports completion once through EndAction,
 * which clears the callback before invoking it; the skip and end hooks do nothing by default.
 */
using System;

[Serializable]
public abstract class ChemistEventScriptActionBase
{
    protected Action onActionDone;
    protected bool isActionDone;

    public void SetOnActionDone(Action _onActionDone)
    {
        onActionDone = _onActionDone;
    }

    public virtual void SetInitialAction()
    {
        isActionDone = false;
    }

    public abstract void DoAction();

    public virtual void SetSkipAction()
    {
    }

    public virtual void SetEndAction()
    {
    }

    protected virtual void EndAction()
    {
        isActionDone = true;

        if (onActionDone != null)
        {
            Action _onActionDone = onActionDone;
            onActionDone = null;
            _onActionDone();
        }
    }
}
