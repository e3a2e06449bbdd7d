using UnityEngine;

public class WhackMoleManager : ChemistCustomUI
{
}
