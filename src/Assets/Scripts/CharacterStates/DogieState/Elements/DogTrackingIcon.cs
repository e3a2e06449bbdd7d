/*
 * A tracking icon that shows an NPC portrait, or a clinic or house icon in its place. Set always
 * activates the object and shows the portrait only when neither location flag is true; if both
 * flags are true, both location icons show.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogTrackingIcon : MonoBehaviour
{
    [SerializeField] private GameObject clinicIcon;
    [SerializeField] private GameObject matheoHouseIcon;
    [SerializeField] private Image npcSprite;

    public void Set(NPCEnum.NpcID _npcID, bool _isOnClinic, bool _isOnMatheo)
    {
        active = true;

        PotraitDataManager.SET_POTRAIT(npcSprite, _npcID, 0.8f);

        npcSprite.enabled = (_isOnClinic == false && _isOnMatheo == false);

        clinicIcon.SetActive(_isOnClinic);
        matheoHouseIcon.SetActive(_isOnMatheo);
    }

    /// <summary>
    /// Mirrors and toggles the GameObject's own active flag.
    /// </summary>
    public bool active
    {
        get { return this.gameObject.activeSelf; }
        set { this.gameObject.SetActive(value); }
    }
}
