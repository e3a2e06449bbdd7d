/*
 * Holds Inspector-set references to the game camera, the player character and the opening train
 * objects.
 */
using UnityEngine;

public class WorldPrefabPool : MonoBehaviour
{
    public GameCamera gameCamera;

    public MainCharacter playerCharacter;

    public GameObject trainInterior;
    public OpeningTrain openingTrain;
}
