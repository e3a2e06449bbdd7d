/*
 * Gives this sprite's material its own _LightMask texture at Awake.
 */
using UnityEngine;

public class ChemistBuildingObject : MonoBehaviour
{
    [SerializeField] Texture2D _lightMask;

    private void Awake()
    {
        GetComponent<SpriteRenderer>().material.SetTexture("_LightMask", _lightMask);
    }
}
