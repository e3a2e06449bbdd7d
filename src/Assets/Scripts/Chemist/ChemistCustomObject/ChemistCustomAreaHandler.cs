/*
 * Sets the depth of an area's ground and decal layers from its world y: z is y over 10 plus 300
 * for ground and 290 for decal, so y 500 gives 350 and 340.
 */
using UnityEngine;

public class ChemistCustomAreaHandler : MonoBehaviour
{
    [SerializeField] GameObject groundLayer;
    [SerializeField] GameObject decalLayer;

    void Awake()
    {
        Vector3 position = this.transform.position;
        Vector3 posGround = groundLayer.transform.localPosition;
        Vector3 posDecal = decalLayer.transform.localPosition;
        float posY = position.y / 10 ;

        posGround.z = posY + 300;
        posDecal.z = posY + 290;

        groundLayer.transform.localPosition = posGround;
        decalLayer.transform.localPosition = posDecal;
    }
}
