/*
 * Journal list button showing a count; the extra-info object appears only when the count is above
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PotionRecipeList : JournalListButton{
    [SerializeField]
    GameObject potionExtraInfo;
    [SerializeField]
    TextMeshProUGUI potionCnt;

    public void SetExtraInfo(int _cnt){
        potionExtraInfo.SetActive(_cnt > 0);
        potionCnt.text = _cnt.ToString();
    }
}
