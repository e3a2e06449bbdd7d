using UnityEngine;

public class SequenceObject : PartTimeObject
{
}
