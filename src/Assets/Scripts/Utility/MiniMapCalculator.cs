/*
 * Finds which portal to take from one map region toward another. The constructor builds a tree
 * with CITY at index 0 and PLAINS, SNOW, FOREST and DESERT as its children at indices 1 to 4, and
 * each node carries its outgoing portals. GetNextPortalPath looks up both indices, and GetAllPath
 * turns the tree into an undirected adjacency list and fills nodeList by depth-first search. The
 * second entry of the first path then picks the neighbour whose portal is returned from the
 * source's list.
 */
using Pathfinding.RVO;
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

[System.Serializable]
public class MapFieldLink
{
    public TreeNodeStructure<FieldLink> mapFieldLinkTree;
    /// <summary>
    /// Node indices of the paths found by the last GetAllPath, in the order found; null before the
    /// first call.
    /// </summary>
    private List<int> nodeList;
    public MapFieldLink()
    {
        FieldLink field = new FieldLink
        {
            index = 0,
            regionID = MapRegion.CITY,
            portalLinkList = new List<FieldPortalLink>()
        {
            new FieldPortalLink()
            {
                regionID = MapRegion.PLAINS,
                portalID = PortalID.CITY_TO_GENERAL_FIELD,
            },
        },
        };

        mapFieldLinkTree = new TreeNodeStructure<FieldLink>(field);

        // The first argument is the parent index, so all four regions here hang directly under
        // CITY; the portal lists play no part in the tree's shape.
        AddMapChild(0, 1, MapRegion.PLAINS, new List<FieldPortalLink>()
        {
            new FieldPortalLink()
            {
                regionID = MapRegion.CITY,
                portalID = PortalID.GENERAL_FIELD_TO_CITY,
            },
                        new FieldPortalLink()
            {
                regionID = MapRegion.SNOW,
                portalID = PortalID.GENERAL_FIELD_TO_SNOW,
            },
                        new FieldPortalLink()
            {
                regionID = MapRegion.FOREST,
                portalID = PortalID.GENERAL_FIELD_TO_FOREST,
            },
                        new FieldPortalLink()
            {
                regionID = MapRegion.DESERT,
                portalID = PortalID.GENERAL_FIELD_TO_DESERT,
            },
        });

        AddMapChild(0, 2, MapRegion.SNOW, new List<FieldPortalLink>()
        {
            new FieldPortalLink()
            {
                regionID = MapRegion.PLAINS,
                portalID = PortalID.SNOW_TO_GENERAL_FIELD,
            },
        });

        AddMapChild(0, 3, MapRegion.FOREST, new List<FieldPortalLink>()
        {
            new FieldPortalLink()
            {
                regionID = MapRegion.PLAINS,
                portalID = PortalID.FOREST_TO_GENERAL_FIELD,
            },
        });

        AddMapChild(0, 4, MapRegion.DESERT, new List<FieldPortalLink>()
        {
            new FieldPortalLink()
            {
                regionID = MapRegion.PLAINS,
                portalID = PortalID.DESERT_TO_GENERAL_FIELD,
            },
        });
    }

    public PortalID GetNextPortalPath(MapRegion source, MapRegion dest)
    {
        // Returning early also avoids reading nodeList[1], which would not exist for a one-node
        // path.
        if (source == dest)
            return PortalID.NONE;

        int src = mapFieldLinkTree.FindTreeNode((x) => x.Data.regionID == source).Data.index;
        int target = mapFieldLinkTree.FindTreeNode((x) => x.Data.regionID == dest).Data.index;

        GetAllPath(src, target);

        // For example, PLAINS to CITY finds path 1 0 with next node CITY, so PLAINS's portal
        // toward CITY, GENERAL_FIELD_TO_CITY, is returned.
        TreeNodeStructure<FieldLink> nextNode = mapFieldLinkTree.FindTreeNode((x) => x.Data.index == nodeList[1]);
        return mapFieldLinkTree.FindTreeNode((x) => x.Data.regionID == source).Data.portalLinkList.Find((x) => x.regionID == nextNode.Data.regionID).portalID;
    }

    void AddMapChild(int index, int childIndex, GlobalEnum.MapRegion regionID, List<FieldPortalLink> portalList)
    {
        FieldLink link = new FieldLink();

        link.index = childIndex;
        link.regionID = regionID;
        link.portalLinkList = portalList;

        // Attaches the new node under the node with the matching index, so that parent must
        // already be in the tree.
        mapFieldLinkTree.FindTreeNode((x) => x.Data.index == index).AddChild(link);
    }

    void RemoveMapChild(int index)
    {
        TreeNodeStructure<FieldLink> removedChild = mapFieldLinkTree.FindTreeNode((x) => x.Data.index == index);

        if (removedChild.IsLeaf && !removedChild.IsRoot)
            mapFieldLinkTree.RemoveChild(removedChild);
    }

    public void GetAllPath(int src, int dest)
    {
        // The node count is the root plus its direct children, five here; indices 0 to v-1 must
        // cover every node for the arrays below.
        int v = mapFieldLinkTree.Children.Count + 1;

        nodeList = new List<int>();

        bool[] isVisited = new bool[v];
        List<int> localPathList = new List<int>();
        List<List<int>> adjList = new List<List<int>>();

        for (int i = 0; i < v; ++i)
        {
            TreeNodeStructure<FieldLink> currentNode = mapFieldLinkTree.FindTreeNode((x) => x.Data.index == i);
            List<int> childrenList = new List<int>();

            if (!currentNode.IsLeaf)
            {
                foreach (var data in currentNode.Children)
                {
                    childrenList.Add(data.Data.index);
                }
            }    

            // Adding the parent makes every edge two-way, so the search can climb toward the root
            // as well as descend.
            if(!currentNode.IsRoot)
                childrenList.Add(currentNode.Parent.Data.index);

            adjList.Add(childrenList);
        }

        localPathList.Add(src);
        GetAllPathUtil(src, dest, isVisited, localPathList, adjList);
    }

    void GetAllPathUtil(int u, int d, bool[] isVisited, List<int> localPathList, List<List<int>> adjList)
    {
        // Backtracking depth-first search: a node stays marked while it is on the current path and
        // is unmarked on return, so each simple path from u to d is found once.
        isVisited[u] = true;

        if (u == d)
        {
            UnityEngine.Debug.Log(string.Join(" ", localPathList));
            // Every complete path is appended; a tree has only one simple path between two nodes,
            // so nodeList ends up holding exactly that path.
            foreach (int node in localPathList)
                nodeList.Add(node);

            isVisited[u] = false;
            return;
        }
        foreach (int i in adjList[u])
        {
            if (!isVisited[i])
            {
                localPathList.Add(i);

                GetAllPathUtil(i, d, isVisited, localPathList, adjList);

                localPathList.Remove(i);
            }
        }

        isVisited[u] = false;
    }
}
