/*
 * Subclass that adds no behaviour; its init override only calls the base.
 */
using UnityEngine;

public class ChemistCustomObject_Object : ChemistCustomObject
{

    protected override void InitChemistCustomObject()
    {
        base.InitChemistCustomObject();
    }

}
