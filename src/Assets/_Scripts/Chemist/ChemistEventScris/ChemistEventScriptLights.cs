/*
 * Event action that turns the lights on with an ambience level, or turns them off, then ends at
 * once. Skipping applies the same lighting.
 */
namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptLights : ChemistEventScriptActionBase
    {
        public bool isOn;
        public int ambienceLevel;

        public override void DoAction()
        {
            SwitchLights();
            EndAction();
        }

        public override void SetSkipAction()
        {
            SwitchLights();
        }

        private void SwitchLights()
        {
            if (isOn)
            {
                LightManager.SWITCH_ON(true);
                // ambienceLevel only matters when isOn is true; switching off ignores it.
                LightManager.SWITCH_AMBIENCE_ON(ambienceLevel, true);
            }
            else
            {
                LightManager.SWITCH_OFF();
            }
        }

        public void Clone(ChemistEventScriptLights target)
        {
            if (target == null)
                return;

            this.isOn = target.isOn;
            this.ambienceLevel = target.ambienceLevel;
        }
    }
}
