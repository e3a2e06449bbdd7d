/*
 * Event action that opens the potion-crafting UI and ends when that UI is removed. Skipping
 * detaches the removal callback without ending the action.
 */
using System;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptCauldron : ChemistEventScriptActionBase
    {
        /// <summary>
        /// Guards SetSkipAction so it only detaches a callback this action set.
        /// </summary>
        private bool isUIActive;

        public override void DoAction()
        {
            isUIActive = true;
            UIManager.POTION_CRAFT_UI.OnRemove = OnPotionCraftUIRemove;
            UIManager.POTION_CRAFT_UI.Call(true);
        }

        private void OnPotionCraftUIRemove(object s, EventArgs e)
        {
            isUIActive = false;
            EndAction();
        }

        public override void SetSkipAction()
        {
            if (isUIActive)
            {
                isUIActive = false;
                UIManager.POTION_CRAFT_UI.OnRemove = null;
            }
        }
    }
}
