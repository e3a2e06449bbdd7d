/*
 * Implements a toggleable door that swaps between an open sprite and a closed sprite. Each switch
 * also changes its physics layer and the interaction id it reports: CLOSE while open, OPEN while
 * closed. On init it registers with ChemistInteractibleManager and starts closed without a sound,
 * and ResetObject also closes it silently. The player cannot close it while a box cast over the
 * closed sprite's collider finds the main-character layer; any other MainCharacter toggles it
 * without that check.
 */
using Cinemachine;
using UnityEngine;

public class Door : ChemistCustomObject, IInteractiveObject
{
    [SerializeField]
    private float customZ = -0.1f;
    /// <summary>
    /// Z used for the closed sprite unless useCustomZ is set. With the defaults the sprite sits at
    /// z = -2, or at z = -0.1 when the custom value is chosen.
    /// </summary>
    float fixedZ = -2f;

    [SerializeField] GameObject _doorOpenSprite = null;
    [SerializeField] GameObject _doorCloseSprite = null;

    [SerializeField] bool useCustomZ = false;


    private bool isOpen = false;
    private bool isLocked = false;

    [SerializeField] private GameObject extraInfo;

    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    protected override void InitChemistCustomObject()
    {
        base.InitChemistCustomObject();
        ChemistInteractibleManager.REGISTER(this);
        // Silent close, so scene setup plays no door sound.
        Close(false);

        var pos = _doorCloseSprite.transform.localPosition;
        // Only z is replaced; x and y keep their local values.
        _doorCloseSprite.transform.localPosition = new Vector3(pos.x, pos.y, useCustomZ ? customZ : fixedZ);

    }

    public override void ResetObject()
    {
        Close(false);
    }
    #region Interactive Functional
    public void Interact(MainCharacter chara)//interact with main character
    {
        if (chara is PlayerCharacter)
        {
            if (isOpen)
            {
                // If the cast finds the player inside the closed door's area, the door stays open
                // and this interaction changes nothing.
                if (!CheckPlayerCollision())
                {
                    Close();
                }
            }
            else
            {
                Open();
            }
            (chara as PlayerCharacter).RefreshInteractable();
        }
        else
        {
            // Non-player characters toggle the door with no collision check.
            if (isOpen)
            {
                Close();
            }
            else
            {
                Open();
            }
        }
    }

    public void SelectInteractible(bool selected)//select this object
    {
        if (selected)
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(true);
            }
            isActive = true;
        }
        else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }
            isActive = false;
        }
    }
    #endregion

    #region Internal Functional
    void Open()
    {
        isOpen = true;

        _doorOpenSprite.gameObject.SetActive(true);
        _doorCloseSprite.gameObject.SetActive(false);
        // Open uses LAYER_DOOR and Close uses LAYER_INTERACTIVE_OBJ, so layer-based queries see
        // the door differently in each state.
        gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_DOOR);
        // The reported id names the next action, so an open door offers CLOSE.
        interactionID = InteractionEnum.InteractionID.CLOSE;
        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Object_Door_Open, gameObject);
    }

    /// <summary>
    /// _playSound defaults to true; init and reset pass false.
    /// </summary>
    void Close(bool _playSound = true)
    {
        isOpen = false;

        _doorOpenSprite.gameObject.SetActive(false);
        _doorCloseSprite.gameObject.SetActive(true);
        gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_INTERACTIVE_OBJ);

        interactionID = InteractionEnum.InteractionID.OPEN;
        if (_playSound)
        {
            Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Object_Door_Close, gameObject);
        }
    }

    private bool CheckPlayerCollision()
    {
        BoxCollider2D col = _doorCloseSprite.GetComponent<BoxCollider2D>();
        // A box cast with zero direction and zero distance acts as an overlap test. It checks the
        // collider's box at its offset world position, masked to the main-character layer by
        // shifting 1 by that layer's index.
        RaycastHit2D r = Physics2D.BoxCast(_doorCloseSprite.transform.position + (Vector3)col.offset, col.size, 0, Vector2.zero, 0, (1 << LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER)));
        if (r.collider != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    #region Interface Implementations
    public bool IsInteractable()
    {
        return true;
    }
    public string GetInteractionID()
    {
        return interactionID.ToString();            
    }
    public string GetName()
    {
        return name;
    }
    #endregion

}
