/*
 * Sets a TextMeshPro label's text and shows the object. The active property is write-only and
 * toggles the GameObject.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

public class Updatei2Loc : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI updateTxt = default;

    public void SetText(string _txt)
    {
        active = true;
        updateTxt.text = _txt;
    }

    public bool active
    {
        set => this.gameObject.SetActive(value);
    }
}
