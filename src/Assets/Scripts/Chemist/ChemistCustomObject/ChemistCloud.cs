/*
 * Drifts a cloud each frame by an offset fixed in Awake from speed and that frame's deltaTime,
 * re-sorting its depth after each move.
 */
using UnityEngine;

public class ChemistCloud : ChemistCustomObject
{
    Vector3 cloudMovement;
    [SerializeField] float speed;

    private void Awake()
    {
        cloudMovement = StaticParameter.VECTOR_ZERO;
        cloudMovement.x = speed * Time.deltaTime;
        cloudMovement.y = Time.deltaTime;
    }

    private void Update()
    {
        this.transform.localPosition += cloudMovement;
        SetObjectDepth();
    }
}
