/*
 * Inspector-set holder for a region dictionary and a list of region data.
 */
using System.Collections.Generic;
using UnityEngine;

public class RegionDataPool : MonoBehaviour
{
    public RegionDict regions;

    public List<RegionData> regionDataPool;
}
