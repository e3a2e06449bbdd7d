/*
 * Event action that completes the upgrade named by a string, whether the action is played or
 * skipped.
 */
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptUpgrade : ChemistEventScriptActionBase
    {
        public string upgradeID;

        public override void DoAction()
        {
            CompleteUpgrade();
            EndAction();
        }

        public override void SetSkipAction()
        {
            CompleteUpgrade();
        }

        private void CompleteUpgrade()
        {
            // isActionDone makes the upgrade apply only once, so a skip after DoAction returns
            // here. SetInitialAction clears the flag for a rerun.
            if (isActionDone)
            {
                return;
            }
            isActionDone = true;

            // A bad ID is logged and still marks the action done.
            if (!System.Enum.TryParse<UpgradeEnum.UpgradeID>(upgradeID, out UpgradeEnum.UpgradeID _upgradeID))
            {
                Debug.LogError("ERROR PARSING ID : " + upgradeID);
                return;
            }

            ChemistUpgradeManager.UPGRADE_COMPLETE(_upgradeID);
        }

        public void Clone(ChemistEventScriptUpgrade target)
        {
            if (target == null)
                return;

            this.upgradeID = target.upgradeID;
        }
    }
}
