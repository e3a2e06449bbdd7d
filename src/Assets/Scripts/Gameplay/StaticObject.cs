/*
 * Sets depth from height on Awake and, when allowed, switches the tk2d sprite between half and
 * full alpha.
 */
using UnityEngine;

public class StaticObject : MonoBehaviour
{
    [SerializeField] bool canTransparent = false;
    [SerializeField] bool isBreakable = false;

    Color spriteColor;
    public tk2dSprite objectSprite;

    private void Awake()
    {
        Vector3 newPos = transform.localPosition;

        // Uses z = y / 10 on the local position, so y 50 gives z 5, the same rule
        // ResourcesObject.Spawn uses.
        float z = newPos.y / 10.0f;
        newPos.z = z;

        transform.localPosition = newPos;
    }

    public void Transparent(bool _temp)
    {
        if (!canTransparent) return;
        
        if (_temp)
        {
            SetTransparent(0.5f);
        }

        else SetTransparent(1.0f);
    }
    private void SetTransparent(float _a)
    {
        spriteColor = objectSprite.color;
        spriteColor.a = _a;
        objectSprite.color = spriteColor;
    }

}
