/*
 * Controls a diggable mound. Set gives it an item and sprite data, and Digging starts a frame loop
 * that an external UPDATE call advances. StopDigging returns it to the default sprite. DropLoots
 * spawns the item once through the battle loot pool and hides the mound, and Reset clears it for
 * reuse.
 */
using UnityEngine;

public class MoundObject : MonoBehaviour
{
    [SerializeField] private SpriteRenderer render;
    [SerializeField] private float frameDuration = 0.1f;

    private ItemEnum.ItemID itemID;
    private MoundData data;
    private bool isDigging;
    private bool hasDropLoots;
    private int frameIndex;
    private float t;

    public void Set(ItemEnum.ItemID _itemID, MoundData _data)
    {
        itemID = _itemID;
        data = _data;
        isDigging = false;
        hasDropLoots = false;
        // data must be non-null here, since its default sprite is read at once.
        ShowSprite(data.defaultSpriteName);
    }

    public void UPDATE()
    {
        // Does nothing unless digging with at least one frame.
        if (!isDigging || data == null || data.listSprite == null || data.listSprite.Count == 0)
        {
            return;
        }

        t += Time.deltaTime;
        if (t >= frameDuration)
        {
            // The timer resets to zero instead of keeping the overshoot, so each frame lasts at
            // least frameDuration. With four sprites the index runs 0 to 3 and then wraps to 0.
            t = 0f;
            frameIndex = (frameIndex + 1) % data.listSprite.Count;
            ShowSprite(data.listSprite[frameIndex]);
        }
    }

    public void Digging()
    {
        isDigging = true;
        frameIndex = 0;
        t = 0f;

        if (data != null && data.listSprite != null && data.listSprite.Count > 0)
        {
            ShowSprite(data.listSprite[0]);
        }
    }

    public void StopDigging()
    {
        isDigging = false;
        if (data != null)
        {
            ShowSprite(data.defaultSpriteName);
        }
    }

    public void DropLoots()
    {
        // hasDropLoots limits loot to a single spawn until Set or Reset clears it.
        if (hasDropLoots)
        {
            return;
        }

        hasDropLoots = true;
        isDigging = false;
        BattleController.Instance.lootDropPoolingController.SpawnLootDrop(itemID, transform.position);
        gameObject.SetActive(false);
    }

    public void Reset()
    {
        isDigging = false;
        hasDropLoots = false;
        data = null;
        gameObject.SetActive(false);
    }

    private void ShowSprite(string _spriteName)
    {
        // Empty names are skipped, so the current sprite stays.
        if (render != null && !string.IsNullOrEmpty(_spriteName))
        {
            render.sprite = ChemistTextureAtlasManager.GET_SPRITE(_spriteName);
        }
    }
}
