using UnityEngine;

public class VendingUI : ChemistCustomUI
{
}
