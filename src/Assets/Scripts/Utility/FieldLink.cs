/*
 * Serializable node records: an index, a region, and portals that each pair a neighbouring region
 * with the portal reaching it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FieldLink 
{
    public int index;
    public GlobalEnum.MapRegion regionID;
    public List<FieldPortalLink> portalLinkList;
}

[System.Serializable]
public class FieldPortalLink
{
    public GlobalEnum.MapRegion regionID;
    public GlobalEnum.PortalID portalID;
}
