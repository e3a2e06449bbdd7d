/*
 * Shadow sprite whose alpha, sprite, scale and offset are set by other code. INIT runs once, from
 * Start or from SetSprite when render is still null; it fetches the SpriteRenderer and caches its
 * material and starting colour. GetAlpha returns that starting alpha so callers can restore it
 * after SetShadowAlpha.
 */
using UnityEngine;

public class ChemistGroundShadow : MonoBehaviour
{
    public SpriteRenderer render;
    Material shadowMaterial;
    Color shadowDefaultColor;
    Color shadowModifyColor;

    bool initialized;

    void Start()
    {
        INIT();
    }

    private void INIT()
    {
        if (initialized) { return; }
        initialized = true;

        render = gameObject.GetComponent<SpriteRenderer>();
        shadowMaterial = render.material;
        shadowDefaultColor = shadowMaterial.color;
        shadowModifyColor = shadowMaterial.color;
    }

    public void SetShadowAlpha(float _alpha)
    {
        // Only alpha changes while RGB stays as cached at INIT, and both the material colour and
        // the renderer colour receive it.
        shadowModifyColor.a = _alpha;
        shadowMaterial.color = shadowModifyColor;
        render.color = shadowModifyColor;
    }

    public void SetSprite(Sprite sprite)
    {
        if(render == null)
        {
            INIT();
        }
        render.sprite = sprite == null ? null : sprite;
    }
    public void SetSize(Vector2 size)
    {
        transform.localScale = new Vector3(size.x, size.y, transform.localScale.z);
    }

    /// <summary>
    /// Position offset ( Zero value equal to default position )
    /// </summary>
    /// <param name="offset"></param>
    public void SetPosition(Vector3 offset)
    {
        // The offset is applied to a fixed base of (0, 0, 5), so a zero offset gives local (0, 0,
        // 5).
        transform.localPosition = new Vector3(0 , 0 , 5) + offset;
    }

    public float GetAlpha
    {
        get
        {
            return shadowDefaultColor.a;
        }
    }

    public Vector3 POS
    {
        get
        {
            return transform.localPosition;
        }
        set
        {
            transform.localPosition = value;
        }
    }
}
