/*
 * Event action that resolves a scene object through a GUID reference and triggers that object's
 * interaction component. DoAction ends right away and logs an error when the reference resolves to
 * no object; otherwise it calls Interact and then EndAction.
 */
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptActivateInteractibles : ChemistEventScriptActionBase
    {
        public GuidReference guidReference;

        public override void SetInitialAction()
        {
            base.SetInitialAction();

        }

        public override void DoAction()
        {
            if (guidReference.gameObject == null)
            {
                EndAction();
                Debug.LogError("EVENT PLAYER : INTERACTIBLES MISSING REFERENCE");
                return;
            }
            EventInteractibleObjectBase obj = guidReference.gameObject.GetComponent<EventInteractibleObjectBase>();
            // When the object lacks an EventInteractibleObjectBase, neither Interact nor EndAction
            // runs here.
            if (obj != null)
            {
                obj.Interact();
                EndAction();
            }
        }

        /// <summary>
        /// Copies only the GUID reference; a null target leaves this instance unchanged.
        /// </summary>
        public void Clone(ChemistEventScriptActivateInteractibles target)
        {
            if (target == null)
                return;

            this.guidReference = target.guidReference;
        }

    }
}
