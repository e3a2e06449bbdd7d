/*
 * Event action that starts the credits roll and blocks its controls for the event. It ends
 * immediately without waiting for the roll to finish.
 */
namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptCredits : ChemistEventScriptActionBase
    {
        /// <summary>
        /// Passed to the credits UI; defaults to true.
        /// </summary>
        public bool isEnding = true;

        public override void DoAction()
        {
            UIManager.CREDITS_ROLL_UI.Call(isEnding);
            UIManager.CREDITS_ROLL_UI.DisableControlForEvent();
            EndAction();
        }

        public void Clone(ChemistEventScriptCredits target)
        {
            if (target == null)
                return;

            this.isEnding = target.isEnding;
        }
    }
}
