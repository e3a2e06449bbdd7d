/*
 * Event action that starts a camera shake with the given duration and power and ends at once,
 * leaving the shake to run.
 */
namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptShakeCamera : ChemistEventScriptActionBase
    {
        public float duration;
        public float power;

        public override void DoAction()
        {
            GameCamera.Instance.ShakeCamera(duration, power);
            EndAction();
        }

        public override void SetEndAction()
        {
            // At script end, a zero shake stops any shake still running; the null check covers a
            // camera that no longer exists.
            if (GameCamera.Instance != null)
            {
                GameCamera.Instance.ShakeCamera(0f, 0f);
            }
        }

        public void Clone(ChemistEventScriptShakeCamera target)
        {
            if (target == null)
                return;

            this.duration = target.duration;
            this.power = target.power;
        }
    }
}
