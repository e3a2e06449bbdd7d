/*
 * Sets the ingredient count text, shows or hides the cauldron warning, and toggles its own
 * visibility.
 */
using TMPro;
using UnityEngine;

public class PotionCraftCauldronInfo : MonoBehaviour
{
    [SerializeField] private tk2dTextMesh materialCntTxt;
    [SerializeField] private tk2dTextMesh cauldronCptyTxt;
    [SerializeField] private TextMeshProUGUI cauldronWarningTxt;
    [SerializeField] private GameObject cauldronWarningContainer;

    public void SetCauldronInfo()
    {
    }

    #region Getter
    public int materialCnt
    {
        set
        {
            materialCntTxt.text = value.ToString();
        }
    }
    public string warningText
    {
        set
        {
            // An empty string hides the warning box. Any other value, including null, shows it,
            // and the text is assigned either way.
            if (value == "")
            {
                cauldronWarningContainer.SetActive(false);
            }
            else
            {
                cauldronWarningContainer.SetActive(true);
            }
            cauldronWarningTxt.text = value;
        }
    }
    public bool visible
    {
        set
        {
            this.gameObject.SetActive(value);
        }
    }
    #endregion
}
