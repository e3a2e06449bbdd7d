/*
 * A trigger zone that fires its events when the main character walks into its 2D box collider.
 * OnTriggerReady runs the same check on demand against a rectangle cached in Awake.
 */
using UnityEngine;

public class EventTriggerArea : ChemistEventTrigger
{
    private DimensionDummy dimensions;

    /// <summary>
    /// Turns the object name into an enum name: upper case, spaces become underscores, and
    /// parentheses are dropped. For example, "Town Gate (1)" becomes "TOWN_GATE_1". Any name that
    /// does not match gives NONE.
    /// </summary>
    public TriggerPosition GetTriggerPosition
    {
        get
        {
            if (System.Enum.TryParse(name.ToUpper().Replace(' ', '_').Replace("(", "").Replace(")", ""), out TriggerPosition triggerPosition))
            {
                return triggerPosition;
            }
            return TriggerPosition.NONE;
        }
    }

    /// <summary>
    /// Registers the area, then caches the collider's world centre and size. The cached rectangle
    /// does not follow later moves of the object and ignores transform scale.
    /// </summary>
    private void Awake()
    {
        ChemistEventManager.REGISTER_EVENT_TRIGGER_AREA(this);
        BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
        dimensions = new DimensionDummy();
        dimensions.x = transform.position.x + boxCollider.offset.x;
        dimensions.y = transform.position.y + boxCollider.offset.y;
        dimensions.w = boxCollider.size.x;
        dimensions.h = boxCollider.size.y;
    }

    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (!HasEvents)
        {
            return;
        }

        // Fires only for the main character layer, and only while the player is neither dead nor
        // being hit.
        if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER) && !PlayerCharacter.Instance.characterStatus.Is_Died && !PlayerCharacter.Instance.IsHitted)
        {
            TriggerEvent();
        }
    }

    public void OnTriggerReady()
    {
        Vector3 position = World.GET_PLAYER.POSITION;

        float minX = dimensions.x - dimensions.w / 2f;
        float maxX = dimensions.x + dimensions.w / 2f;
        float minY = dimensions.y - dimensions.h / 2f;
        float maxY = dimensions.y + dimensions.h / 2f;

        // Uses strict bounds, so a player exactly on an edge does not count. For example, with
        // centre (0,0), w 4 and h 2, x must lie in (-2,2) and y in (-1,1).
        if (position.x < maxX && position.x > minX && position.y < maxY && position.y > minY)
        {
            TriggerEvent();
        }
    }
}
