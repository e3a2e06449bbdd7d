/*
 * A research list button that stores a research entry's potion and quest IDs. Its label is the
 * localised quest title, whose key is built by trimming three trailing characters from the quest
 * enum name and adding the "Quest/" prefix.
 */
using UnityEngine;

public class ResearchList : JournalListButton
{
    private PotionEnum.PotionID potionID;
    private ChemistQuestEnum.ChemistQuestID questID;
    public void Set(ResearchDataSO _researchData)
    {
        potionID = _researchData.GetPotionID;
        questID = _researchData.GetQuestID;

        buttonTxt.text = GetQuestTitle;
    }

    public PotionEnum.PotionID GetPotionID { get { return potionID; } }
    public ChemistQuestEnum.ChemistQuestID GetQuestID { get { return questID; } }
    public string GetQuestTitle
    {
        get
        {
            string _questIDString = questID.ToString();
            string _questIDCut = _questIDString.Substring(0, _questIDString.Length - 3);

            return FungsiJagat.GetLocalizeText("Quest/" + _questIDCut);
        }
    }
}
