using UnityEngine;

public class ItemActionUI : ChemistCustomUI
{
}
