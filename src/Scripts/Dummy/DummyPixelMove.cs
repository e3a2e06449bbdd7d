/*
 * While Space is held, walks a private copy of the sprite's texture column by column from the
 * right edge, top to bottom. Every delay seconds it swaps the current pixel with the one height
 * rows above it, wrapping past the top edge.
 */
using UnityEngine;

public class DummyPixelMove : MonoBehaviour
{
    
    Texture2D texture;
    public int height;
    
    public float delay;
    private float tmpDelay;

    private int _x;
    private int _y;
    
    void Start()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        Sprite sourceSprite = spriteRenderer.sprite;
        // Instantiating gives this renderer its own texture copy, so SetPixel does not alter the
        // shared sprite asset.
        texture = Instantiate(sourceSprite.texture);
        // The pivot is converted from pixels to 0–1 fractions: a (16, 0) pivot on a 32×32 rect
        // becomes (0.5, 0).
        spriteRenderer.sprite = Sprite.Create(texture, sourceSprite.rect, new Vector2(sourceSprite.pivot.x / sourceSprite.rect.width, sourceSprite.pivot.y / sourceSprite.rect.height), sourceSprite.pixelsPerUnit);
        _x = texture.width-1;
        _y = texture.height-1;
    }

    void Update()
    {
        if(_x>0)
        if (UnityEngine.Input.GetKey(KeyCode.Space))
        {
            tmpDelay += Time.deltaTime;
            if(tmpDelay > delay)
            {
                tmpDelay = 0;
                test(_x, _y);
                _y--;
                if(_y <= 0)
                {
                    _y = texture.height-1;
                    _x--;
                }
            }
        }
    }

    private void test(int x, int y)
    {
        Color a = texture.GetPixel(x, y);
        int yy = y+height;
        if(yy >= texture.height)
        {
            // Wraps to the bottom: with a 32-pixel-high texture and height 10, y = 25 gives yy =
            // 35, which becomes 3.
            yy = yy % texture.height;
        }
        Debug.Log("before =  " + x + " _ " + y);
        Debug.Log("agter =  " + x + " _ " + yy);
        Color b = texture.GetPixel(x, yy);
        texture.SetPixel(x, y, b);
        texture.SetPixel(x, yy, a);
        // Apply uploads the changed pixels to the GPU; without it the swap would not show.
        texture.Apply();
    }

    void askldaklsdj()
    {

    }
}
