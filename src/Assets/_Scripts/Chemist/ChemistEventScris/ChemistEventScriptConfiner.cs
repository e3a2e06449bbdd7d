/*
 * Event action that switches the game camera to the outdoor virtual camera, or to an indoor one
 * chosen by field ID, then ends at once.
 */
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptConfiner : ChemistEventScriptActionBase
    {
        public string fieldID;

        public GlobalEnum.FieldID GetFieldID
        {
            get
            {
                if (System.Enum.TryParse<GlobalEnum.FieldID>(fieldID, out GlobalEnum.FieldID id))
                {
                    return id;
                }
                return GlobalEnum.FieldID.NONE;
            }
        }

        public override void DoAction()
        {
            SetConfiner();
            EndAction();
        }

        public override void SetSkipAction()
        {
            // Skipping applies the same camera, so the end state matches a played action.
            SetConfiner();
        }

        private void SetConfiner()
        {
            GlobalEnum.FieldID _fieldID = GetFieldID;

            // NONE also covers an unparsable fieldID, so a bad string falls back to outdoor, as
            // does MAP_CITY; any other field picks its indoor camera.
            if (_fieldID == GlobalEnum.FieldID.NONE || _fieldID == GlobalEnum.FieldID.MAP_CITY)
            {
                World.GET_GAME_CAMERA.SetVCamOutdoor();
            }
            else
            {
                World.GET_GAME_CAMERA.SetVCamIndoor(_fieldID);
            }
        }

        public void Clone(ChemistEventScriptConfiner target)
        {
            if (target == null)
                return;

            this.fieldID = target.fieldID;
        }
    }
}
