/*
 * A trigger whose position tag is set in the Inspector. It fires its events whenever something on
 * the main character layer enters its collider, with no dead or hit check. RESET only deactivates
 * its GameObject.
 */
using UnityEngine;

public class EventTriggerObject : ChemistEventTrigger
{
    [SerializeField]
    private TriggerPosition triggerPosition;

    public TriggerPosition TRIGGER_POSITION
    {
        get { return triggerPosition; }
    }

    public void RESET()
    {
        gameObject.SetActive(false);
    }

    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (!HasEvents)
        {
            return;
        }

        if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER))
        {
            TriggerEvent();
        }
    }
}
