using UnityEngine;

public class QuestMarker : MapMarker
{
}
