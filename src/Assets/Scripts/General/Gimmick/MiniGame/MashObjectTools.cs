using UnityEngine;

public class MashObjectTools : PartTimeObject
{
}
