using System;
using UnityEngine;

//The object of a part time mini game, given to the mini game when it starts
public class PartTimeObject : MonoBehaviour
{
    protected const float OBJECT_MOVE_LENGTH = 0.2f;

    public EventHandler OnSetObjectComplete;//a new object is ready for the player

    public virtual void Call()
    {
        gameObject.SetActive(true);
    }

    protected void SetObjectComplete()
    {
        if (OnSetObjectComplete != null)
        {
            OnSetObjectComplete(this, EventArgs.Empty);
        }
    }
}
