/*
 * Event action that pans the camera by offset over duration. It moves a tracker object that the
 * camera follows and ends when the tween completes.
 */
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptOffsetCamera : ChemistEventScriptActionBase
    {
        public Vector3 offset;
        public float duration;

        private bool isMoving;
        private Vector3 targetPosition;

        public override void DoAction()
        {
            GameObject _tracker = ChemistEventManager.GET_CAMERA_TRACKER_OBJECT;
            Vector3 _from = World.GET_GAME_CAMERA.transform.position;
            // Z is set to y divided by 10 here and at the target. Example: a camera at (2, 5, -10)
            // puts the tracker at (2, 5, 0.5); with offset (1, -2, 0) the target becomes (3, 3,
            // 0.3).
            _tracker.transform.position = new Vector3(_from.x, _from.y, _from.y / 10);
            World.GET_GAME_CAMERA.SetEventCameraTarget(_tracker);

            Vector3 _to = _tracker.transform.position + offset;
            targetPosition = new Vector3(_to.x, _to.y, _to.y / 10);
            isMoving = true;

            LeanTween.move(_tracker, targetPosition, duration).setOnComplete(() =>
            {
                isMoving = false;
                EndAction();
            });
        }

        public override void SetSkipAction()
        {
            if (!isMoving)
            {
                return;
            }

            // Skipping cancels the tween on the tracker and snaps the tracker to the stored
            // target. isMoving blocks this once the tween has finished.
            isMoving = false;
            GameObject _tracker = ChemistEventManager.GET_CAMERA_TRACKER_OBJECT;
            LeanTween.cancel(_tracker);
            _tracker.transform.position = targetPosition;
        }

        public void Clone(ChemistEventScriptOffsetCamera target)
        {
            if (target == null)
                return;

            this.offset = target.offset;
            this.duration = target.duration;
        }
    }
}
