using UnityEngine;

public class CommunityServiceResultInfo : MonoBehaviour
{
}
