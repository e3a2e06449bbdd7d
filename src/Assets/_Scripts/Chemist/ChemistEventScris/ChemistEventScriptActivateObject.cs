/*
 * Event action that shows or hides a progression object named by a string ID. DoAction and
 * SetSkipAction both just call EndAction. The EndAction override runs the base ending first and
 * then applies isActive to the object that ChemistObjectManager returns for the parsed ID.
 */
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptActivateObject : ChemistEventScriptActionBase
    {
        public string progressObjID;
        public ChemistProgressionObjEnum.ProgressObjID GetProgressionID
        {
            get
            {
                // An ID that matches no enum member, such as a misspelled name, yields NONE
                // instead of throwing.
                if (System.Enum.TryParse<ChemistProgressionObjEnum.ProgressObjID>(progressObjID, out ChemistProgressionObjEnum.ProgressObjID id))
                {

                    return id;
                }
                return ChemistProgressionObjEnum.ProgressObjID.NONE;
            }
        }
        public bool isActive;

        public override void SetSkipAction()
        {
            EndAction();
        }

        public override void DoAction()
        {
            EndAction();
        }

        protected override void EndAction()
        {
            base.EndAction();
            ActivateObject();
        }

        /// <summary>
        /// Copies both the ID string and the active flag.
        /// </summary>
        public void Clone(ChemistEventScriptActivateObject target)
        {
            if (target == null)
                return;

            this.progressObjID = target.progressObjID;
            this.isActive = target.isActive;
        }

        private void ActivateObject()
        {
            GameObject obj = ChemistObjectManager.GetProgressionGameObject(GetProgressionID);
            // If no object is found for the ID, nothing is changed and no error is logged.
            if (obj != null)
            {
                obj.SetActive(isActive);
            }
        }


    }
}
