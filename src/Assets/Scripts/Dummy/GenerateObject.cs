/*
 * Turns a Tilemap's painted cells into separate sprite GameObjects under this object, run from the
 * Inspector context menu, and a second menu entry destroys the children again. The scan walks
 * every column and then every row of the map's cell bounds. Cells whose sprite has one of four
 * fixed names are skipped; every other tile gets its sprite copied onto a new object placed at the
 * cell's world position plus a fixed offset.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class GenerateObject : MonoBehaviour
{
    [ContextMenu("Generate Cliff")]
    void GenerateCliff()
    {
        Tilemap mp = GetComponent<Tilemap>();

        BoundsInt bounds = mp.cellBounds;
    
        TileBase[] allTiles = mp.GetTilesBlock(bounds);

        // Added to each cell's world-space corner, shifting every generated object 16 units in x
        // and in y.
        Vector3 vector = new Vector3(16,16,0);
        int sizeX = 0;
        while(sizeX < bounds.size.x)
        {
            int sizeY = 0;
            while(sizeY < bounds.size.y)
            {
                // sizeX and sizeY count from the bounds' minimum corner, so pos is the real cell
                // coordinate while object names use the offsets; with xMin = -5 and sizeX = 2 the
                // cell x is -3 but the name shows 2.
                Vector3Int pos = new Vector3Int(bounds.xMin + sizeX, bounds.yMin + sizeY, 0);
                if(mp.HasTile(pos))
                {
                    Sprite sp = mp.GetSprite(pos);

                    if(sp.name == "MAP_TILE_GENERAL_GROUND3" || sp.name == "MAP_OBJECT_GENERAL_CLIFF2E" || sp.name == "MAP_OBJECT_GENERAL_CLIFF3C" || sp.name == "MAP_OBJECT_GENERAL_CLIFF1E")
                    {
                        // A matching cell gets no object, but the row counter must still advance
                        // before continue, or the inner loop would test the same cell forever.
                        sizeY ++;
                        continue;
                    }

                    GameObject objTester = new GameObject();
                    objTester.name = "Clift " + sizeX + "_" + sizeY;
                    objTester.AddComponent<ChemistCustomObject_Object>();
                    objTester.AddComponent<SpriteRenderer>();
                    objTester.GetComponent<SpriteRenderer>().sprite = sp;

                    Vector3 vcell = mp.CellToWorld(pos);

                    if(mp.HasTile(pos))
                    {
                        objTester.transform.position = vcell + vector;
                    }
                    // SetParent keeps the world position by default, so the object stays where it
                    // was just placed.
                    objTester.transform.SetParent(transform);
                    sizeY ++;
                    continue;
                }

                // Cliff
                Tile tile = mp.GetTile<Tile>(pos);
                if(tile != null)
                {
                    GameObject objTester = new GameObject();
                    objTester.name = "Cliff " + sizeX + "_" + sizeY;

                    objTester.AddComponent<SpriteRenderer>();

                    objTester.GetComponent<SpriteRenderer>().sprite = tile.sprite;

                    Vector3 vcell = mp.CellToWorld(pos);

                    if(mp.HasTile(pos))
                    {
                        objTester.transform.position = vcell + vector;
                    }
                    objTester.transform.SetParent(transform);
                }
                sizeY ++;
            }
            sizeX++;
        }
    }

    [ContextMenu("Delete Child")]
    void DeleteChild()
    {
        // Counts down from the last child so that destroying one does not shift the indices still
        // to be visited. DestroyImmediate removes each child at once, which also works outside
        // Play mode.
        for (int i = transform.childCount- 1; i > -1; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }
}
