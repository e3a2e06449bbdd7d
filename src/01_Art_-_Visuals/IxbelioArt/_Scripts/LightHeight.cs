/*
 * Edits a private copy of a sprite's texture at runtime to draw a light and shadow band. Start
 * clones the texture and swaps in a sprite built on it, and Update lets the held Space key step
 * through pixels, swapping each with one `height` rows higher. While another 2D collider overlaps,
 * OnTriggerStay2D calls CheckPosWithShadow, which compares the world-space edges of this texture
 * and the other collider and repaints regions with transparent or with the fill color temp2.
 * OnTriggerExit2D restores the default layout: a clear top band `offset` rows tall over a filled
 * remainder. Each edit ends with Texture2D.Apply so the changes reach the GPU.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LightHeight : MonoBehaviour
{

    /// <summary>
    /// This is the copy made in Start; all pixel writes go to it, so the sprite's original texture
    /// asset is left as it was.
    /// </summary>
    Texture2D texture;

    /// <summary>
    /// Fill color used by the trigger handlers. It starts as the pixel at (4, 4), and SortDown
    /// replaces it with the color it is passed.
    /// </summary>
    Color temp2;
    public int height;
    public float delay;

    /// <summary>
    /// Height, in pixel rows, of the band at the top of the texture. Loops compare against it as a
    /// float while indices use (int)offset, so whole values keep the two in step.
    /// </summary>
    public float offset;
    
    float tmpDelay;

    /// <summary>
    /// Cursor for the Space-key walk, starting at the top-right pixel.
    /// </summary>
    int _x;
    int _y;
    bool lineDone;


    void Start()
    {

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        Sprite sourceSprite = spriteRenderer.sprite;
        texture = Instantiate(sourceSprite.texture);
        // The pivot is converted from pixels to the 0–1 fraction that Sprite.Create expects, so
        // the new sprite sits where the old one did.
        spriteRenderer.sprite = Sprite.Create(texture, sourceSprite.rect, new Vector2(sourceSprite.pivot.x / sourceSprite.rect.width, sourceSprite.pivot.y / sourceSprite.rect.height), sourceSprite.pixelsPerUnit);
        _x = texture.width - 1;
        _y = texture.height - 1;
        temp2 = texture.GetPixel(4,4);
    }
    // Update is called once per frame
    void Update()
    {



        // The walk goes down one column, then moves one column left. _y wraps before it reaches
        // row 0, and the walk stops once _x reaches 0, so row 0 and column 0 are never visited.
        if (_x > 0)
        {
             if (Input.GetKey(KeyCode.Space))
            {

                
                // One pixel is processed each time the held-key time passes delay, and then the
                // timer restarts from zero.
                tmpDelay += Time.deltaTime;

                if (tmpDelay > delay)
                {
                    tmpDelay =0;
                    test(_x, _y);
                    _y--;
                

                    if (_y <= 0)
                    {
                        _y = texture.height -1;
                        _x--;
                    }
                
                }
            }
        }


        if (Input.GetKeyDown(KeyCode.A))
        {
Debug.Log("bound: " + GetComponent<BoxCollider2D>().size.y / 2 +" & " + "texture: " + (GetComponent<SpriteRenderer>().sprite.texture.height/2));
        }
    }


    void test(int  x, int y){
        Color tempColor = texture.GetPixel(x, y);

        // The target row is `height` rows above y. Past the top it is folded back by (h - 1) -
        // sort + (h - y): with h = 32, y = 28 and height = 5, sort is 33 and folds to 2.
        int sort = y + height;
        if(sort>=texture.height){
       sort = (texture.height  - 1) - sort + (texture.height - y);
        }
        
        

        Debug.Log("before =  " + x + " _ " + y);
        Debug.Log("agter =  " + x + " _ " + sort);

        Color tempSortColor = texture.GetPixel(x, sort);

        // Both pixels are read before either write, so the two colors are swapped rather than one
        // overwriting the other.
        texture.SetPixel(x,y,tempSortColor);
        texture.SetPixel(x, sort, tempColor);

        texture.Apply();
    }

    void SortUp(int x, int y, Color temp){
        Color tempColor = texture.GetPixel(x, y);

        // Writes into the row above, wrapping from the top row to row 0. At row 0 it writes the
        // passed color instead of the pixel just read.
        int sort = y + 1;
        if (sort == texture.height){
            sort = 0;

        }


        if(y == 0){
            texture.SetPixel(x, sort, temp);
            
        }else{
            texture.SetPixel(x, sort, tempColor);
        }
        
        texture.Apply();
    }


    void SortDown(int x, int y, Color temp1){

        // Writes into the row below, wrapping from row 0 to the top row. Away from the top row it
        // writes the color left in temp2 by the previous call, so successive calls shift colors
        // down by one row.
        int sort = y - 1;
        if(sort<0){
            sort = texture.height -1;
        }


        if(y == texture.height -1){
            Color tempColor = texture.GetPixel(x, y);
            texture.SetPixel(x, sort, tempColor);
        }else{
            texture.SetPixel(x, sort, temp2);
        }
        temp2 =temp1;
        texture.Apply();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
    }


     private void OnTriggerStay2D(Collider2D col)
    {

        // Runs on every physics step while the colliders overlap, so the texture is recomputed
        // each step from the current positions.
        CheckPosWithShadow(col.gameObject,temp2);
    }


     private void OnTriggerExit2D(Collider2D col)
    {
        Color fillColor = temp2;

        Color emptyColor = new Color(0,0,0,0);

        int x = texture.width - 1;
        int y1 = texture.height-1;

        // Clears the top offset rows of every column to transparent, working right to left.
        if(x>=0){
            for (int i = 0; i < texture.width; i++)
            {
                for(int j =0; j< offset;j++){
                    texture.SetPixel(x, y1, emptyColor);
                    y1--;
                }

               y1 = texture.height-1;
                x--;
            }

        }

        if(x==-1){
            x = texture.width -1;
        }
        
         // sustitue fill antyshadow

        int outShadowY = texture.height - (int)offset;
        // Fills every row below the band with the fill color, from row height - offset - 1 down to
        // row 0. This step is skipped when the band covers the whole texture.
        if(outShadowY >0){
            int outShadowX = texture.width -1;
            int NotoutShadowY = texture.height -(int)offset -1;

            for (int j = 0; j < texture.width; j++){
                for (int i = 0; i < outShadowY; i++)
                {
                    texture.SetPixel(outShadowX, NotoutShadowY, fillColor);
                    NotoutShadowY--;
                }

                NotoutShadowY =  texture.height -(int)offset -1;
                outShadowX--;
            }

            outShadowX = texture.width -1;
        }
        

        texture.Apply();
    }


    void CheckPosWithShadow(GameObject other, Color fillColor){

        Color fillColor2 = fillColor;

        Color emptyColor = new Color(0,0,0,0);
       

        Texture2D otherTexture = other.GetComponent<SpriteRenderer>().sprite.texture;

        // Texture sizes in pixels are used directly as world distances around transform.position.
        // shadowBot is the top edge, shadowTop lies offset below it, and shadowBot1 is the bottom
        // edge. For example, a 64x64 texture at (0, 0) with offset 16 gives shadowBot 32,
        // shadowTop 16, shadowBot1 -32, shadowLeft -32 and shadowRight 32.
        float shadowTop = transform.position.y + ((texture.height/2)-offset);
        float shadowBot = transform.position.y + texture.height/2;
        float shadowBot1 = transform.position.y - (texture.height/2);

        float shadowRight = transform.position.x + (texture.width/2);
        float shadowLeft = transform.position.x - (texture.width/2);

        // The other object's edges come from its BoxCollider2D bounds; its sprite texture is read
        // only later, for alpha.
        float otherTop = other.transform.position.y + (other.GetComponent<BoxCollider2D>().bounds.size.y / 2);
        float otherBot = other.transform.position.y - (other.GetComponent<BoxCollider2D>().bounds.size.y / 2);

        float otherRight = other.transform.position.x + (other.GetComponent<BoxCollider2D>().bounds.size.x / 2);
        float otherLeft = other.transform.position.x - (other.GetComponent<BoxCollider2D>().bounds.size.x / 2);


         // The cases are tested in order, so an object lying fully between shadowBot1 and
         // shadowTop takes this branch first. This branch redraws the default band layout, the
         // same as OnTriggerExit2D.
         if (otherTop <= shadowTop && otherTop >= shadowBot1 && otherBot <= shadowTop && otherBot >= shadowBot1)
        {
            Debug.Log("Do Nothing In The Middle of Shadow");
            
            int x = texture.width - 1;
            int y = texture.height-1;

            if(x>=0){
                for (int i = 0; i < texture.width; i++)
                {
                    for(int j =0; j< offset;j++){
                        texture.SetPixel(x, y, emptyColor);
                        y--;
                    }

                    y = texture.height-1;
                    x--;
                }

            }

            if(x==-1){
                x = texture.width - 1;
            }
            
            // substitue fill antyshadow

            int outShadowY = texture.height - (int)offset;
            if(outShadowY >0){
                int outShadowX = texture.width -1;
                int NotoutShadowY = texture.height -(int)offset -1;

                for (int j = 0; j < texture.width; j++){
                    for (int i = 0; i < outShadowY; i++)
                    {
                        texture.SetPixel(outShadowX, NotoutShadowY, fillColor);
                        NotoutShadowY--;
                    }

                    NotoutShadowY =  texture.height -(int)offset -1;
                    outShadowX--;
                }

                outShadowX = texture.width -1;
            }

            texture.Apply();

        }
        else if (otherTop > shadowTop && otherBot <= shadowTop && otherBot >= shadowBot1)
        // sustitue dynamic masuk shadow ny
        {
            // The other object rises above shadowTop with its bottom inside. First the bottom
            // offset rows of every column are filled; here x holds the row count and y walks the
            // columns.
            Debug.Log("Add Shadow Top");
            int x = (int)offset;
            int y = texture.width-1;
            int y1 = (int)offset-1;
        

            if(x>0){
                for (int i = 0; i < texture.width; i++)
                {
                    for(int j =0; j< x;j++){
                        texture.SetPixel(y, y1, fillColor);
                        y1--;
                    }

                    y1 = (int)offset-1;
                    y--;
                }

                y = texture.width-1;

            }
        

            // The band columns to the right of the other object, hRight wide from the right edge,
            // are cleared. The width is capped at the texture width.
            int hRight = (int)shadowRight - (int)otherRight;
            if(hRight> texture.width)
            {
                hRight = texture.width;
            }

            int x3 = texture.width-1;
            int y3 = texture.height-1;
            if (hRight > 0)
            {
                for (int i = 0; i < hRight; i++)
                {
                    for (int j = 0; j < offset; j++)
                    {
                        texture.SetPixel(x3, y3, emptyColor);
                        y3 --;
                    }
                    y3 = texture.height - 1 ;
                    x3--;
                }

                x3 = texture.width-1;


            }

            // The band columns to its left are cleared from column hLeft - 1 down to 0, since
            // texture.width - (texture.width - hLeft) - 1 reduces to hLeft - 1.
            int hLeft = (int)otherLeft - (int)shadowLeft;
            if(hLeft> texture.width)
            {
                hLeft = texture.width;
            }

            int x2 = texture.width - (texture.width-hLeft) -1;
            int y2 = texture.height-1;
            if (hLeft > 0)
            {
                for (int i = 0; i < hLeft; i++)
                {
                    for (int j = 0; j < offset; j++)
                    {
                        texture.SetPixel(x2, y2, emptyColor);
                        y2 --;
                    }
                    y2 = texture.height - 1 ;
                    x2--;
                }

                x2 = texture.width - (texture.width-hLeft) -1;


            }

            // hTop is the gap between the texture's top edge and the other object's top, capped at
            // offset. That many top rows are cleared across the full width. In the example above,
            // an object with collider top 20 clears 12 rows.
            int hTop = (int)shadowBot - (int)otherTop;
            if(hTop> (int)offset)
            {
                hTop = (int)offset;
            }

            int x1 = texture.width-1;
            int y5 = texture.height-1;
            if (hTop > 0)
            {
                for (int i = 0; i < texture.width; i++)
                {
                    for (int j = 0; j < hTop; j++)
                    {
                        texture.SetPixel(x1, y5, emptyColor);
                        y5--;
                    }
                    y5 = texture.height -1;
                    x1--;
                }

                x1 = texture.width - 1;


            }
                
            // The part of the other object above shadowTop is projected into the band. It covers h
            // rows (floor of otherTop - shadowTop, capped at offset) by width columns (from
            // otherLeft to shadowRight, capped at the collider width). For example, otherTop 20
            // and otherBot 0 with shadowTop 16 give h = 4 and y4 = 16.
            int h = Mathf.FloorToInt(otherTop - shadowTop);
            if(h>(int)offset)
            {
                h = (int)offset;
            }

            int width = (int)shadowRight - (int)otherLeft;
            if(width > (int)other.GetComponent<BoxCollider2D>().bounds.size.x)
            {
                width = (int)other.GetComponent<BoxCollider2D>().bounds.size.x;
            }

            int displacementX = 0;
            int displacementY = 0;

            // Painting starts at the right edge when the other object reaches past shadowRight;
            // otherwise it starts left of the edge by the distance between the two right edges. It
            // then moves one column left for each j.
            if((shadowRight - otherRight)<=0)
            {
                displacementX = texture.width-1;
            }
            else
            {
                displacementX = texture.width - ((int)shadowRight - (int)otherRight);
            }

            // Rows start at the bottom of the band and go upward.
            displacementY = texture.height - (int)offset;
          
            int y4 = (int)shadowTop - (int)otherBot;
           int _YDisplacement = displacementY;


            for (int j = 0; j < width; j++)
            {
                for (int i = 0; i < h; i++)
                {
                    
                    // Only pixels where the other sprite's texture is opaque get the fill color.
                    // The sample column counts from that texture's right edge, shifted by how far
                    // the object extends past shadowRight. The sample row is i + y4, where y4 =
                    // shadowTop - otherBot.
                    if (y4 > 0 && otherTexture.GetPixel(otherTexture.width - 1 - Mathf.Max(0, (int)otherRight - (int)shadowRight) - j, i + y4).a > 0)
                    {
                        texture.SetPixel(displacementX, displacementY, fillColor);
                    }

                    
                    displacementY++;

                }

               displacementY = _YDisplacement;

               
                displacementX--;
            }

            

            texture.Apply();


        }
        else if (otherBot < shadowBot1 && otherTop <= shadowTop && otherTop >= shadowBot1)
        {
            // The other object reaches below the bottom edge with its top inside. The band is
            // cleared, then the bottom offset rows are filled in the columns to the right and left
            // of the object.
            Debug.Log("Substract Shadow Bot");
            int x = texture.width-1;

            int y = texture.height-1; // top -> bottom
            

            if(x>=0){
                for (int i = 0; i < texture.width; i++)
                {
                    for(int j =0; j< offset;j++){
                        texture.SetPixel(x, y, emptyColor);
                        y--;
                    }

                    y = texture.height-1;
                    x--;
                }

            }
            

            if(x==-1){
                x = texture.width - 1;
            }

            int hRight = (int)shadowRight - (int)otherRight;
            if(hRight> texture.width)
            {
                hRight = texture.width;
            }

            int x3 = texture.width-1;
            int y3 = (int)offset-1;
            if (hRight > 0)
            {
                for (int i = 0; i < hRight; i++)
                {
                    for (int j = 0; j < offset; j++)
                    {
                        texture.SetPixel(x3, y3, fillColor);
                        y3 --;
                    }
                    y3 = (int)offset-1 ;
                    x3--;
                }

                x3 = texture.width-1;


            }

            int hLeft = (int)otherLeft - (int)shadowLeft;
            if(hLeft> texture.width)
            {
                hLeft = texture.width;
            }

            int x2 = texture.width - (texture.width-hLeft) -1;
            int y2 = (int)offset-1;
            if (hLeft > 0)
            {
                for (int i = 0; i < hLeft; i++)
                {
                    for (int j = 0; j < offset; j++)
                    {
                        texture.SetPixel(x2, y2, fillColor);
                        y2 --;
                    }
                    y2 = (int)offset-1 ;
                    x2--;
                }

                x2 = texture.width - (texture.width-hLeft) -1;


            }

            // hTop is the distance from otherTop up to bottom + offset, capped at offset. That
            // many rows are filled across the full width, going down from row offset - 1.
            int hTop = (int)shadowBot1 + (int)offset - (int)otherTop;
            if(hTop> (int)offset)
            {
                hTop = (int)offset;
            }

            int x5 = texture.width-1;
            int y5 = (int)offset-1;
            if (hTop > 0)
            {
                for (int i = 0; i < texture.width; i++)
                {
                    for (int j = 0; j < hTop; j++)
                    {
                        texture.SetPixel(x5, y5, fillColor);
                        y5--;
                    }
                    y5 = (int)offset-1;
                    x5--;
                }

                x5 = texture.width - 1;


            }



            // Under the object, rows from 0 up to hBot = ceil(otherTop - shadowBot1), capped at
            // offset, are cleared in the overlap columns. The starting column is chosen the same
            // way as in the top case.
            int hBot = Mathf.CeilToInt(otherTop-shadowBot1);
            if(hBot>(int)offset)
            {
                hBot = (int)offset;
            }

            int width = (int)shadowRight - (int)otherLeft;
            if(width> (int)other.GetComponent<BoxCollider2D>().bounds.size.x)
            {
                width = (int)other.GetComponent<BoxCollider2D>().bounds.size.x;
            }

            int x1 = texture.width - 1;
            int y1 = 0;

            if((shadowRight - otherRight)<=0)
            {
                x1 = texture.width-1;
            }
            else
            {
                x1 = texture.width - ((int)shadowRight - (int)otherRight);
            }


            for (int j = 0; j < width; j++)
            {
                for (int i = 0; i < hBot; i++)
                {
                    
                        texture.SetPixel(x1, y1, emptyColor);

                    
                    y1++;

                }

                    y1 = 0;

               
                x1--;
            }



            texture.Apply();


        }
        else if (shadowTop <= otherTop && shadowTop >= otherBot && shadowBot1 <= otherTop && shadowBot1 >= otherBot)
        {
            // The texture's whole vertical span lies within the other object's, so each region is
            // repainted separately.
            Debug.Log("add and substract light inside object");

            // For the columns right of the object, w wide and capped at the texture width, the
            // band is cleared and the rows beneath it are filled.
            int w = (int)shadowRight - (int)otherRight;
            if(w>texture.width){
                w = texture.width;
            }
     

            int x = texture.width -1;
            int y = texture.height-1;


            int x1 = texture.width -1;
            int y1 = texture.height-1-(int)offset;
        if(w>0){
            for (int i = 0; i < w; i++)
                {
                    for(int j =0; j< offset;j++){
                        texture.SetPixel(x, y, emptyColor);
                        y--;
                    }

                    y = texture.height-1;
                    x--;
                }

                x = texture.width -1;
        }


         if(w>0){
            for (int i = 0; i < w; i++)
                {
                    for(int j =0; j< texture.height -offset;j++){
                        texture.SetPixel(x1, y1, fillColor);
                        y1--;
                    }

                    y1 = texture.height-(int)offset-1;
                    x1--;
                }

                x1 = texture.width - 1;
        }


            // The same is done for the columns left of the object, starting at column hLeft - 1.
            int hLeft = (int)otherLeft - (int)shadowLeft;
            if(hLeft> texture.width)
            {
                hLeft = texture.width;
            }

            int x2 = texture.width - (texture.width-hLeft) -1;
            int y2 = texture.height-1;
            int x4 = texture.width - (texture.width-hLeft) -1;
            int y4 = texture.height-1-(int)offset;
            if (hLeft > 0)
            {
                for (int i = 0; i < hLeft; i++)
                {
                    for (int j = 0; j < offset; j++)
                    {
                        texture.SetPixel(x2, y2, emptyColor);
                        y2 --;
                    }
                    y2 = texture.height - 1 ;
                    x2--;
                }

                x2 = texture.width - (texture.width-hLeft) -1;



             for (int i = 0; i < hLeft; i++)
                {
                    for (int j = 0; j < texture.height-offset; j++)
                    {
                        texture.SetPixel(x4, y4, fillColor);
                        y4 --;
                    }
                    y4 = texture.height-1-(int)offset ;
                    x4--;
                }

                x4 = texture.width - (texture.width-hLeft) -1;


            }


            // Below the band, shadowTop - otherTop rows are filled across the full width, capped
            // at height - offset.
            int hAdd = (int)shadowTop -(int)otherTop;
            if (hAdd >texture.height-offset)
            {
                hAdd = texture.height-(int)offset;
            }

            int x5 = texture.width -1;
            int y5 = texture.height-(int)offset-1;

            if(hAdd > 0){
                for (int i = 0; i < texture.width; i++) {
                    for (int j = 0; j < hAdd; j++)
                    {
                        texture.SetPixel(x5, y5, fillColor);
                        y5--;
                    }
                    y5 = texture.height - (int)offset - 1;
                    x5--;
                }
                x5 = texture.width -1;

            }



            int x9 = texture.width -1;
            int y9 = texture.height-1;


            // Rows from the top edge down to otherTop are cleared across the full width, capped at
            // offset.
            int hAdd1 = (int)shadowBot - (int)otherTop;
            if (hAdd1 > (int)offset)
            {
                hAdd1 = (int)offset;
            }

        if(hAdd1>0){
            for (int i = 0; i < texture.width; i++)
                {
                    for(int j =0; j< hAdd1;j++){
                        texture.SetPixel(x9, y9, emptyColor);
                        y9--;
                    }

                    y9 = texture.height-1;
                    x9--;
                }

                x9 = texture.width-1;
        }


             // In the overlap columns, rows from 0 up to ceil(otherTop - shadowBot1), capped at
             // offset, are cleared.
             int hTop = Mathf.CeilToInt(otherTop-shadowBot1);
            if(hTop>(int)offset)
            {
                hTop = (int)offset;
            }

            int width = (int)shadowRight - (int)otherLeft;
            if(width>(int)other.GetComponent<BoxCollider2D>().bounds.size.x)
            {
                width = (int)other.GetComponent<BoxCollider2D>().bounds.size.x;
            }

            int x11 = texture.width - 1;
            int y11 = 0;

            if((shadowRight - otherRight)<=0)
            {
                x11 = texture.width - 1;
            }
            else
            {
                x11 = texture.width - ((int)shadowRight - (int)otherRight);
            }


            for (int j = 0; j < width; j++)
            {
                for (int i = 0; i < hTop; i++)
                {
                    
                        texture.SetPixel(x11, y11, emptyColor);

                    
                    y11++;

                }

                    y11 = 0;

               
                x11--;
            }



            // Then y12 = ceil(otherTop - shadowTop) rows, capped at offset, are filled downward in
            // the overlap columns, starting from row x10.
            int y12 = Mathf.CeilToInt(otherTop-shadowTop);
            if(y12>(int)offset)
            {
                y12 = (int)offset;
            }

            int width1 = (int)shadowRight - (int)otherLeft;
            if(width1>(int)other.GetComponent<BoxCollider2D>().bounds.size.x)
            {
                width1 = (int)other.GetComponent<BoxCollider2D>().bounds.size.x;
            }

            int x12 = texture.width - 1;
            int x10 = 0;

            if((shadowRight - otherRight)<=0)
            {
                x12 = texture.width - 1;
            }
            else
            {
                x12 = texture.width - ((int)shadowRight - (int)otherRight);
            }

        // The fill starts at the top row when shadowTop - otherBot is at least offset and y12 is
        // at least 3. Otherwise it starts at height - 1 - offset + y12, so the y12 rows filled are
        // the lowest rows of the band.
        if((shadowTop-otherBot)>=(int)offset && y12 >=3 ){
            x10 = texture.height-1;
        }else {
            x10 = texture.height-1 - (int)offset + y12;
        }

        int displacementYAddBot = x10;


            for (int j = 0; j < width1; j++)
            {
                for (int i = 0; i < y12; i++)
                {
                    
                        texture.SetPixel(x12, x10, fillColor);

                    
                    x10--;

                }

                    x10 = displacementYAddBot;

               
                x12--;
            }




            texture.Apply();

        }
        else
        {
            // No region is repainted and Apply is not called.
            Debug.Log("outside");
        }




    }



    /// <summary>
    /// Fills xLimit columns leftward from startX, one row per step going up from startY, and waits
    /// 0.1 s before each row. Apply runs only after the last row, so all rows become visible at
    /// once.
    /// </summary>
    IEnumerator LightingHeightSystem(int startX, int startY, int xLimit, int yLimit, Color theColor)
    {
        int tempX = startX;

        for (int j = 0; j < yLimit; j++)

        {
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < xLimit; i++)
            {
                texture.SetPixel(startX, startY, theColor);
                startX--;
            }
            startX = tempX;
            startY++;
        }

        texture.Apply();
    }


}
