/*
 * Asset storing InControl key bindings for movement, gameplay and UI. GET_SETTING_KEY flattens all
 * of them into one list with a fixed order, which is the only way to reach the private UI keys
 * from outside.
 */
using InControl;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Utils/KeybindingSO", fileName = "PPS_")]
public class KeybindingSO : ScriptableObject
{
    [Header("Direction")]
    public Key                              UP;
    public Key                              DOWN;
    public Key                              LEFT;
    public Key                              RIGHT;

    [Header("Ingame Control")]
    public Key                              ATTACK;
    public Key                              ROLL;
    public Key                              INVENTORY;
    public Key                              CHANGE_TOOLS_LEFT;
    public Key                              CHANGE_TOOLS_RIGHT;
    public Key                              WHISTLE;
    public Key                              JOURNAL;
    public Key                              MAP;
    public Key                              SWITCH_INTERACTION_TARGET;
    public Key                              QUEST_NAVIGATOR;

    /// <summary>
    /// These UI keys are private but serialized: they can be edited in the inspector but are only
    /// exposed through GET_SETTING_KEY.
    /// </summary>
    [Header("UI Control")]
    [SerializeField] private Key            CONFIRM;
    [SerializeField] private Key            CANCEL;
    [SerializeField] private Key            ACTION_1;
    [SerializeField] private Key            CHANGE_PAGE_LEFT;
    [SerializeField] private Key            CHANGE_PAGE_RIGHT;
    /// <summary>
    /// Builds a new 19-entry list on each read. Its order differs from the field order: JOURNAL and
    /// MAP come before WHISTLE. Anything that indexes this list depends on that order, e.g. index 0
    /// is UP, 7 is JOURNAL, 9 is WHISTLE, 14 is CONFIRM and 18 is CHANGE_PAGE_RIGHT.
    /// </summary>
    [HideInInspector] public List<Key>      GET_SETTING_KEY
    {
        get
        {
            List<Key> _tempList = new List<Key>();
            _tempList.Add(UP);
            _tempList.Add(DOWN);
            _tempList.Add(LEFT);
            _tempList.Add(RIGHT);
            _tempList.Add(ATTACK);
            _tempList.Add(ROLL);
            _tempList.Add(INVENTORY);
            _tempList.Add(JOURNAL);
            _tempList.Add(MAP);
            _tempList.Add(WHISTLE);
            _tempList.Add(CHANGE_TOOLS_LEFT);
            _tempList.Add(CHANGE_TOOLS_RIGHT);
            _tempList.Add(SWITCH_INTERACTION_TARGET);
            _tempList.Add(QUEST_NAVIGATOR);
            _tempList.Add(CONFIRM);
            _tempList.Add(CANCEL);
            _tempList.Add(ACTION_1);
            _tempList.Add(CHANGE_PAGE_LEFT);
            _tempList.Add(CHANGE_PAGE_RIGHT);

            return _tempList;
        }

    }
}
