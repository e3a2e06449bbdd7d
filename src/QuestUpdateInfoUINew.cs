using UnityEngine;

public class QuestUpdateInfoUINew : MonoBehaviour
{
}
