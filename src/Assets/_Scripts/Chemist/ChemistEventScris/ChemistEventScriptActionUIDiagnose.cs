/*
 * Event action that opens the diagnose UI for an NPC named by string. It finishes when that UI
 * reports diagnosis or treatment complete, or when the action is skipped.
 */
using System;
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptActionUIDiagnose : ChemistEventScriptActionBase
    {
        public string npcID;

        private bool isUIActive;

        public NPCEnum.NpcID GetNpcID
        {
            get
            {
                // An ID string that does not parse gives NONE.
                if (System.Enum.TryParse<NPCEnum.NpcID>(npcID, out NPCEnum.NpcID id))
                {
                    return id;
                }
                return NPCEnum.NpcID.NONE;
            }
        }

        public override void DoAction()
        {
            NPCDatas _npcData = NPCManager.GET_NPC_DATA(GetNpcID);
            if (_npcData == null)
            {
                Debug.LogError("EVENT PLAYER : DIAGNOSE NPC NOT FOUND : " + npcID);
                // Ending at once when the NPC is missing keeps the script from waiting on a UI
                // that never opened.
                EndAction();
                return;
            }

            isUIActive = true;
            // Both completions route to the same handler, so whichever fires first ends the
            // action.
            UIManager.DIAGNOSE_UI.OnDiagnoseComplete = OnDiagnoseUIComplete;
            UIManager.DIAGNOSE_UI.OnTreatmentComplete = OnDiagnoseUIComplete;
            UIManager.DIAGNOSE_UI.Call(_npcData);
        }

        public override void SetSkipAction()
        {
            if (!isUIActive)
            {
                return;
            }

            // Skipping closes the UI and then runs the completion handler directly, so EndAction
            // still fires.
            UIManager.DIAGNOSE_UI.RemoveByEvent();
            OnDiagnoseUIComplete(this, EventArgs.Empty);
        }

        private void OnDiagnoseUIComplete(object s, EventArgs e)
        {
            isUIActive = false;
            // Clearing both callbacks stops a later UI completion from reaching this action again.
            UIManager.DIAGNOSE_UI.OnDiagnoseComplete = null;
            UIManager.DIAGNOSE_UI.OnTreatmentComplete = null;
            EndAction();
        }

        public void Clone(ChemistEventScriptActionUIDiagnose target)
        {
            if (target == null)
                return;

            this.npcID = target.npcID;
        }
    }
}
