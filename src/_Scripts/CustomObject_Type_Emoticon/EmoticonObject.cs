/*
 * Plays a pooled emoticon: a frame sequence placed above a parent transform, optionally repeated,
 * then faded out and returned to its EmoticonPoolingController. INIT configures and starts a play,
 * and is ignored while one is running. The owner has to call UPDATE every frame to advance it,
 * since the class defines no Unity Update. STOP and RESET end the play and hand the object back.
 * Each frame is looked up by name in ChemistTextureAtlasManager as the prefix followed by the
 * frame index.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmoticonObject : MonoBehaviour
{
    /// <summary>
    /// Default local offset above the parent, used when INIT receives Vector3.zero.
    /// </summary>
    private Vector3 offset = new Vector3(0, 44, 0);
    private float durationWait = 1f;
    private float durationWaitSpecial = 0.3f;
    /// <summary>
    /// Length of the fade after the last frame. With data.duration 1, the fade runs from t = 1 to t
    /// = 1.5.
    /// </summary>
    private float durationHide = 0.5f;

    private EmoticonPoolingController controller;
    private SpriteRenderer render;

    private string prefixNameSprite;
    private List<int> indexSprites;

    private Transform currentParrent;


    private float t;

    private float duration;
    /// <summary>
    /// Time per frame, duration divided by frame count; 1 second over 4 frames gives 0.25.
    /// </summary>
    private float div;

    bool isPlay;
    private int index;
    private int totalLoop;

    private float durationTotalWait;
    private float durationTotalHide;

    Color colorEnable;
    Color colorDisable;

    EmoticonData data;

    public bool IsPlay { get { return isPlay; } }
    public EmoticonData Data { get { return data; } }

    public Transform CurrentParrent { get { return currentParrent; } }

    public void SetController(EmoticonPoolingController c)
    {
        controller = c;
    }

    public void INIT(EmoticonData data, Transform parrent, Vector3 offset, int totalLoop, bool isFlip)
    {
        // A running emoticon ignores new INIT calls; STOP or RESET has to come first.
        if (isPlay) return;
        this.data = data;
        currentParrent = parrent;
        render = GetComponent<SpriteRenderer>();
        t = 0;
        index = 0;

        prefixNameSprite = data.prefixNameSprite;
        indexSprites = data.indexSprites;
        duration = data.duration;

        durationTotalWait = duration;
        durationTotalHide = durationHide + durationTotalWait;
        div = duration / (float)data.indexSprites.Count;

        // Alpha is set back to 1 because the fade of an earlier play leaves it at 0, and RESET
        // does not restore it.
        render.color = new Color(render.color.r, render.color.g, render.color.b, 1);

        render.sprite = ChemistTextureAtlasManager.GET_SPRITE(prefixNameSprite + indexSprites[0].ToString());
        colorEnable = render.color;
        colorDisable = new Color(render.color.r, render.color.g, render.color.b, 0);

        transform.SetParent(currentParrent);
        transform.localPosition = (Vector3.zero + (offset == Vector3.zero ? this.offset : offset));
        gameObject.SetActive(true);

        if (isFlip)
        {
            render.flipX = isFlip;
        }

        this.totalLoop = totalLoop;
        isPlay = true;
    }

    public void UPDATE()
    {
        if (!isPlay) return;
        t += Time.deltaTime;

        if (t <= duration) //while play sprite into loop or less time
        {
            // Advances at most one frame per call. With div 0.25, frame 1 shows once t ≥ 0.25 and
            // frame 2 at 0.5. The count check keeps index inside indexSprites.
            if (t >= (index * div) && index != indexSprites.Count)
            {
                render.sprite = ChemistTextureAtlasManager.GET_SPRITE(prefixNameSprite + indexSprites[index].ToString());
                index++;
            }
        }
        else //after play reach total duration
        {
            // totalLoop counts plays. With 3, the sequence restarts twice, and the third pass ends
            // with totalLoop at 0, after which the fade branch runs. With 1 or 0, it fades after
            // one pass.
            if (totalLoop > 0)
            {
                totalLoop--;
                if (totalLoop > 0)
                {
                    t = 0;
                    index = 0;
                }
            }
            else
            {
                // durationTotalWait equals duration, so the fade starts as soon as the frames
                // finish.
                if (t > durationTotalWait)
                {
                    if (t <= durationTotalHide)
                    {
                        var curT = t - durationTotalWait;
                        var endT = durationTotalHide - durationTotalWait;
                        // Alpha drops from full to zero over durationHide; halfway through the 0.5
                        // s fade it is about 0.5.
                        render.color = Color.Lerp(colorEnable, colorDisable, curT / endT);
                    }
                    else
                    {
                        RESET();
                    }
                }
            }
        }
    }

    public void STOP()
    {
        // Clears any remaining loops before ending the play.
        totalLoop = 0;
        RESET();
    }

    public void RESET()
    {
        isPlay = false;
        t = 0;
        render.sprite = null;
        // Clears the sprite and moves to the world origin, then hands the object back to the
        // controller if SetController supplied one.
        transform.position = Vector3.zero;

        if (controller != null) controller.ResetUnusedObject(this);
    }
}
