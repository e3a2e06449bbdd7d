/*
 * Asset holding a list of preset cheat command entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheatCommandSO : ScriptableObject
{
    // PRESET COMMAND CONFIGURATION
    public List<CheatCommand> commandList;
}
