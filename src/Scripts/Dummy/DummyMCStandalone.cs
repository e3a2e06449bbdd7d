/*
 * Bootstraps the core managers so the main character can run in a scene on its own, then drives
 * their per-frame updates itself. Start sets up control, battle, texture atlases, UI and time at
 * once. A coroutine then waits one second before assigning the UI controller, initialising NPCs
 * and enabling Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DummyMCStandalone : MonoBehaviour
{
    
    public MainCharacter PLAYER_CHARACTER;
    public WorldPrefabPool prefabPool;
    public UIPrefabPool uiPrefabPool;

    public float timeInHour;

    public float timeModifier = 1;
    public float timeSpeed;
    private bool doUpdate;
    // Start is called before the first frame update
    void Start()
    {
        doUpdate = false;

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);

        if(BattleController.Instance != null)
        {
            BattleController.Instance.INIT();
        }
        // Needs a child named CHEMIST_TEXTURE_ATLAS_POOL carrying a ChemistTextureAtlasPool; if
        // Find returns null, GetComponent throws.
        ChemistTextureAtlasManager.INIT(transform.Find("CHEMIST_TEXTURE_ATLAS_POOL").GetComponent<ChemistTextureAtlasPool>());

        UIManager.INIT(uiPrefabPool);

        UIManager.SET_ALL_ASSIGNED_UI();

        TimeManager.SET_TIME(timeInHour);
        TimeManager.SET_TIME_MODIFIER(timeModifier);

        StartCoroutine(INIT());
    }

    void Update()
    {
        // Keeps the update chain idle until INIT finishes, so NPCManager.UPDATE never runs before
        // NPCManager.INIT.
        if(!doUpdate) return;

        if(BattleController.Instance != null)
        {
            BattleController.Instance.UPDATE();
        }
        PLAYER_CHARACTER.CharacterUpdate();

        TimeManager.UPDATE();

        UIManager.UPDATE();

        NPCManager.UPDATE();
    }

    IEnumerator INIT()
    {
        yield return new WaitForSeconds(1f);

        ControllerManager.ASSIGN_CONTROLLER(transform.Find("UI_CONTROLLER").GetComponent<UIController>());
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);

        NPCManager.INIT();

        doUpdate = true;

        yield return false;
    }
}
