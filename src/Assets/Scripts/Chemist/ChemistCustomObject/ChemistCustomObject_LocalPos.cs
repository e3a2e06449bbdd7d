/*
 * Depth variant that divides local y rather than world y by 10, so the parent's offset is ignored:
 * local y 150 gives z 15.
 */
using UnityEngine;

public class ChemistCustomObject_LocalPos : ChemistCustomObject
{
    public override void SetObjectDepth()
    {
        if (ignoreLayer)
        {
            return;
        }

        Vector3 posCurrent = this.transform.localPosition;

        float posY = posCurrent.y / 10;
        posCurrent.z = posY;

        this.transform.localPosition = posCurrent;
    }
}
