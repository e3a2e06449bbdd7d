/*
 * Event action that stops the camera shake with zero duration and power, then ends.
 */
namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptStopShakeCamera : ChemistEventScriptActionBase
    {
        public override void DoAction()
        {
            GameCamera.Instance.ShakeCamera(0f, 0f);
            EndAction();
        }
    }
}
