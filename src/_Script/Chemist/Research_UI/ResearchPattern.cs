/*
 * Stores a pattern's potion as a string and parses it back to PotionID on read. Text that fails to
 * parse reads as NONE.
 */
using UnityEngine;

public class ResearchPattern : MonoBehaviour
{
    [HideInInspector] public string potionID;

    public PotionEnum.PotionID GetPotionID
    {
        get
        {
            PotionEnum.PotionID _pID;
            bool _success = System.Enum.TryParse(potionID, out _pID);

            if (!_success)
            {
                return PotionEnum.PotionID.NONE;
            }

            return _pID;
        }
        set { potionID = value.ToString(); }
    }
}
