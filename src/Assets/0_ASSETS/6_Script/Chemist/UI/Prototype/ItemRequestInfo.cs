using UnityEngine;

public class ItemRequestInfo : MonoBehaviour
{
}
