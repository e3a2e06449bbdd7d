/*
 * Holds an Inspector-set list of ChemistFX prefabs; it has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class FXPrefabPool : MonoBehaviour
{
    public List<ChemistFX> fxPrefabs;
}
