/*
 * Debug enemy spawner. Opening it sets Time.timeScale to 0 and hooks every list button to
 * SpawnEnemy. SpawnEnemy spawns the chosen enemy at a random child transform of spawnerContainer,
 * gives it a rising index and flags it as a test enemy. Closing with circle sets the time scale
 * back to 1 before the base close.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnerUI : ChemistCustomUI
{
    [SerializeField]
    private Transform spawnerContainer;
    private List<Transform> spawnPositions;
    private EnemySpawnerLayout enemySpawnerLayout;
    private int indexCounter = 0;
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetEnemySpawnerLayout();
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        Time.timeScale = 0f;
        RefreshEnemySpawnerLayout();
    }

    public override void OnCircleButtonPress()
    {
        Time.timeScale = 1f;
        base.OnCircleButtonPress();
    }

    private void SetEnemySpawnerLayout()
    {
        enemySpawnerLayout = (EnemySpawnerLayout)currentActiveLayout;

        spawnPositions = new List<Transform>();

        // Passing true includes inactive children, and GetComponentsInChildren also returns the
        // container's own transform, so the container itself is one of the spawn points.
        Transform[] tmpAr = spawnerContainer.GetComponentsInChildren<Transform>(true);

        foreach (Transform t in tmpAr)
        {
            spawnPositions.Add(t);
        }

        // The counter is incremented before each spawn, so the first spawned enemy gets index
        // 1001.
        indexCounter = 1000;
    }

    private void RefreshEnemySpawnerLayout()
    {
        enemySpawnerLayout.RefreshLayout();

        // Handlers are assigned, not added, on every Call, so reopening the screen does not stack
        // them.
        for (int i = 0; i < enemySpawnerLayout.row; i++)
        {
            enemySpawnerLayout.GetButtonByPosition(0, i).OnButtonExecuted = SpawnEnemy;
        }
    }

    private void SpawnEnemy(object s, System.EventArgs e)
    {
        EnemySpawnerListButton tmp = (EnemySpawnerListButton)s;
        indexCounter++;

        // The integer Random.Range excludes its maximum, so the pick is from 0 to Count-1.
        int rand = Random.Range(0, spawnPositions.Count);

        Enemy clone = BattleController.Instance.enemyPoolingController.SpawnEnemyQuick(tmp.GetEnemyData, GlobalEnum.FieldID.GENERAL_FIELD_1, spawnPositions[rand].position, indexCounter);

        clone.enemyTesting = true;
    }
}
