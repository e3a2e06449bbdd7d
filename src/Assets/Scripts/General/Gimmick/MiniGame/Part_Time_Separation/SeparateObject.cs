using UnityEngine;

public class SeparateObject : PartTimeObject
{
}
