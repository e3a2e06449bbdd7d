/*
 * Recolours the character preview through the torso and hair sprite materials, which Awake fetches
 * and hands to PlayerData so stored colours are applied. ChangeColor maps a numeric part ID to a
 * shader colour property and ignores unknown IDs. A skin change is also copied to the hair
 * material. That copy is tinted by one of two multiplier vectors read from the torso material,
 * chosen by the colour's hue.
 */
using CharacterChemist;
using UnityEngine;


public class CharacterCreationSprite : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer torsoSprite;
    [SerializeField]
    private SpriteRenderer hairSprite;

    [HideInInspector]
    public Material torsoMaterial;
    [HideInInspector]
    public Material hairMaterial;

    [SerializeField]
    private float modulo;
    [SerializeField]
    private float moduloThreshold;

    private void Awake()
    {
        torsoMaterial = torsoSprite.material;
        hairMaterial = hairSprite.material;

        PlayerData.UPDATE_CHARACTER_COLOR(ref torsoMaterial, ref hairMaterial);
    }

    public void ChangeColor(int _partID, Color _c)
    {
        switch (_partID)
        {
            // IDs 3 and 7 both set the cape colour.
            case 2:
                torsoMaterial.SetColor("_SkinColor", _c);
                UpdateSkinOnHair(_c);
                break;
            case 3:
                torsoMaterial.SetColor("_CapeColor", _c);
                break;
            case 4:
                hairMaterial.SetColor("_HairColor", _c);
                break;
            case 5:
                torsoMaterial.SetColor("_EyesColor", _c);
                break;
            case 6:
                torsoMaterial.SetColor("_ClothColor", _c);
                break;
            case 7:
                torsoMaterial.SetColor("_CapeColor", _c);
                break;
            default:
                break;
        }
    }

    private void UpdateSkinOnHair(Color _color)
    {
        Color skinColor = new Color();

        Vector3 setting1 = torsoMaterial.GetVector("_Multi_1");
        Vector3 setting2 = torsoMaterial.GetVector("_Multi_2");

        float h, s, v;

        Color.RGBToHSV(_color, out h, out s, out v);

        // The hue is shifted by 0.6 and wrapped into [0,1); e.g. hue 0.5 gives 0.1, which picks
        // _Multi_1 when moduloThreshold is at least 0.1.
        modulo = (h + 0.6f) % 1.0f;

        if (modulo <= moduloThreshold)
        {
            // Each channel is scaled by the square of the matching multiplier component.
            skinColor.r = _color.r * setting1.x * setting1.x;
            skinColor.g = _color.g * setting1.y * setting1.y;
            skinColor.b = _color.b * setting1.z * setting1.z;
        }
        else
        {
            skinColor.r = _color.r * setting2.x * setting2.x;
            skinColor.g = _color.g * setting2.y * setting2.y;
            skinColor.b = _color.b * setting2.z * setting2.z;
        }

        hairMaterial.SetColor("_SkinColor", skinColor); 
    }
}
