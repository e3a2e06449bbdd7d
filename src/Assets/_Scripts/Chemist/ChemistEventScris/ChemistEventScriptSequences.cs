/*
 * Two event actions that each play the train sequence through World and then end at once.
 */
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventTrainOpening : ChemistEventScriptActionBase
    {
        public override void DoAction()
        {
            World.PLAY_TRAIN();
            EndAction();
        }

        public void Clone(ChemistEventTrainOpening target)
        {

        }

    }

    [System.Serializable]
    public class ChemistEventSleep : ChemistEventScriptActionBase
    {
        public override void DoAction()
        {
            World.PLAY_TRAIN();
            EndAction();
        }

        /// <summary>
        /// This overload takes a ChemistEventTrainOpening and, like the other Clone here, copies
        /// nothing.
        /// </summary>
        public void Clone(ChemistEventTrainOpening target)
        {

        }

    }
}
