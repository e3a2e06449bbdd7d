/*
 * Builds a rubble particle pool on Start and ticks it every frame. A context-menu entry spawns the
 * chosen particle at pos, with posOffset and height.
 */
using UnityEngine;
using ChemistBattleAI;

public class DummySpawnResourcesExpress : MonoBehaviour
{
    public ParticleRubblePoolingController controller;

    public GlobalEnum.ParticleRubbleID id;
    public Vector3 pos, posOffset;
    public float height;

    void Start()
    {
        controller.CreateObjectsPooling();
    }

    [ContextMenu("Spawn")]
    void createtest()
    {
        controller.SpawnParticle(id, pos, posOffset, height);
    }

    void Update()
    {
        controller.UPDATE();
    }
}
