/*
 * Event action that opens the dog-name UI and ends when that UI is removed.
 */
using System;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptActionUIDogName : ChemistEventScriptActionBase
    {
        private bool isUIActive;

        public override void DoAction()
        {
            isUIActive = true;
            UIManager.DOG_NAME_UI.OnRemove = OnDogNameUIRemove;
            UIManager.DOG_NAME_UI.Call(true);
        }

        private void OnDogNameUIRemove(object s, EventArgs e)
        {
            isUIActive = false;
            EndAction();
        }

        public override void SetSkipAction()
        {
            if (isUIActive)
            {
                isUIActive = false;
                // Skipping only detaches the removal callback and does not call EndAction, so a
                // later removal no longer reaches this action.
                UIManager.DOG_NAME_UI.OnRemove = null;
            }
        }

        public void Clone(ChemistEventScriptActionUIDogName target)
        {
        }
    }
}
