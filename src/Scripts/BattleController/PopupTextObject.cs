using UnityEngine;

public class PopupTextObject : MonoBehaviour
{
}
