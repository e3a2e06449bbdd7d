/*
 * Event action that finds the give-potion UI in the scene and opens it for an NPC parsed from a
 * string. It ends when that UI is removed.
 */
using System;
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptActionUIGivePotion : ChemistEventScriptActionBase
    {
        public string npcID;

        /// <summary>
        /// Set while the UI is open for this action; null means not open, which SetSkipAction
        /// checks.
        /// </summary>
        private GivePotionUI givePotionUI;

        public NPCEnum.NpcID GetNpcID
        {
            get
            {
                if (System.Enum.TryParse<NPCEnum.NpcID>(npcID, out NPCEnum.NpcID id))
                {
                    return id;
                }
                return NPCEnum.NpcID.NONE;
            }
        }

        public override void DoAction()
        {
            NPC _npc = NPCManager.GET_NPC(GetNpcID);
            // Passing true also finds the UI while its object is inactive.
            givePotionUI = UnityEngine.Object.FindObjectOfType<GivePotionUI>(true);

            if (_npc == null || givePotionUI == null)
            {
                Debug.LogError("EVENT PLAYER : GIVE POTION UI OR NPC MISSING : " + npcID);
                // Ends at once when either the NPC or the UI is missing, so the script does not
                // wait on a UI that never opened.
                EndAction();
                return;
            }

            givePotionUI.OnRemove = OnGivePotionUIRemove;
            givePotionUI.Call(_npc);
        }

        private void OnGivePotionUIRemove(object s, EventArgs e)
        {
            givePotionUI = null;
            EndAction();
        }

        public override void SetSkipAction()
        {
            if (givePotionUI != null)
            {
                // Skipping detaches the callback without calling EndAction.
                givePotionUI.OnRemove = null;
                givePotionUI = null;
            }
        }

        public void Clone(ChemistEventScriptActionUIGivePotion target)
        {
            if (target == null)
                return;

            this.npcID = target.npcID;
        }
    }
}
