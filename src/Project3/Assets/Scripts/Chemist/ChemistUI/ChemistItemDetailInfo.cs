using UnityEngine;

public class ChemistItemDetailInfo : MonoBehaviour
{
}
