/*
 * Fades a border's child sprites based on how close the player is to it along one axis. A
 * horizontal border compares y positions and a vertical one compares x. Start caches the player
 * object and every SpriteRenderer under the border. The transparency method then recolors all of
 * them together, keeping RGB white and changing only alpha.
 */
using UnityEngine;

public class RoamingBorder : MonoBehaviour
{
    public enum BorderOrientation
    {
        _Horizontal,
        _Vertical
    }

    Vector2 borderPosition;
    Vector2 playerPosition;

    public GlobalEnum.FieldID currentRegion;
    public GameObject playerCharacter;
    public BorderOrientation orientation;

    SpriteRenderer[] borderRenderer;

    private void Start() 
    {

        // Replaces any player set in the inspector with the singleton's object when that object is
        // available.
        if(PlayerCharacter.Instance.gameObject != null) 
        {
            playerCharacter = PlayerCharacter.Instance.gameObject;
        }
        
        borderRenderer = GetComponentsInChildren<SpriteRenderer>();
    }

    /*
        border position - player position (position)
        if |border position - player position| < 30
            change alpha of the border
    */

    private void ChangeRoamingBorderTransparency()
    {
        borderPosition           = transform.position;
        // The player's point is raised 40 units in y before the distance is measured.
        playerPosition           = playerCharacter.transform.position + new Vector3(0, 40, 0);
        float borderPlayerOffset = 0.0f;

        switch (orientation) 
        {
            case BorderOrientation._Horizontal:
                borderPlayerOffset = Mathf.Abs(borderPosition.y - playerPosition.y);
                break;
            case BorderOrientation._Vertical:
                borderPlayerOffset = Mathf.Abs(borderPosition.x - playerPosition.x);
                break;
        }

        // Alpha is 1 within 60 units, then 60/offset between 60 and 300 (an offset of 120 gives
        // 0.5), then 0.2 beyond 300. The 0.2 matches 60/300 at the edge, so the fade has no jump.
        if (borderPlayerOffset <= 300.0f) 
        {
            if (borderPlayerOffset >= 60.0f) 
            {
                for (int i = 0; i < borderRenderer.Length; i++)
                {
                    borderRenderer[i].color = new Color(1f,1f,1f,1f/(borderPlayerOffset/60.0f));
                }
            }
            else 
            {
                for (int i = 0; i < borderRenderer.Length; i++)
                {
                    borderRenderer[i].color = new Color(1f,1f,1f,1f);
                }
            }
        }
        else 
        {
            for (int i = 0; i < borderRenderer.Length; i++)
            {
                borderRenderer[i].color = new Color(1f,1f,1f,0.2f);
            }
        }
    }        
}
