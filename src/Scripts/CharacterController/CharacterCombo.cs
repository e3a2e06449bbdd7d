/*
 * Empty MonoBehaviour component with no fields or behaviour of its own.
 */
using System;
using ChemistBattleAI;
using InControl;
using UnityEngine;
using Random = UnityEngine.Random;

namespace CharacterChemist
{
    public class CharacterCombo : MonoBehaviour
    {
        
    }
}
