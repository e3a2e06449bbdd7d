using UnityEngine;

public class AlbumUI : ChemistCustomUI
{
}
