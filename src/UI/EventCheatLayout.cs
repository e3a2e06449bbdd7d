/*
 * Debug picker for playing events. Init fills the grid with a fixed list of opening and tutorial
 * events. SetEventList pages through the filters. Page 0 lists every event whose enum name
 * contains NEUTRAL, and page n lists events whose name contains the nth active NPC's ID name. The
 * header shows the current filter text.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class EventCheatLayout : ChemistGridUILayout
{
    private Dictionary<NPCEnum.NpcID, List<ChemistEventEnum.ChemistEventID>> npcEventDict = new Dictionary<NPCEnum.NpcID, List<ChemistEventEnum.ChemistEventID>>();
    private Dictionary<string, List<ChemistEventEnum.ChemistEventID>> eventDict = new Dictionary<string, List<ChemistEventEnum.ChemistEventID>>();

    private List<ChemistEventEnum.ChemistEventID> openingEventID = new List<ChemistEventEnum.ChemistEventID>();

    /// <summary>
    /// Page 0 is the neutral filter; pages 1 to npcIDList.Count map to npcIDList[page - 1].
    /// </summary>
    private int currentPageIndex = 0;
    private List<ChemistEventEnum.ChemistEventID> eventIDList;
    private List<NPCEnum.NpcID> npcIDList;
    private List<string> eventCheatList;

    [SerializeField]
    private TextMeshProUGUI eventHeaderTxt;

    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();

        eventIDList = System.Enum.GetValues(typeof(ChemistEventEnum.ChemistEventID)).Cast<ChemistEventEnum.ChemistEventID>().ToList();

        npcIDList = NPCManager.GET_ACTIVE_NPC_LIST;

        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAININTERIOR);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAINSTATION);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TOWNGATE);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_MISC_NPCINTRODUCTION);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_POTIONHOUSE);

        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_FORAGING_INTRO_01);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_FORAGING_INTRO_02);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_FORAGING_INTRO_03);

        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_CAULDRON_INTRO_01);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_CAULDRON_INTRO_02);

        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_01);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_02);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_04);

        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_SOCIAL_INTRO_01);
        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_SOCIAL_INTRO_02);

        openingEventID.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_CLINIC_INTRO);

        ClearButtons();
        // The row count follows the fixed list, so each listed ID gets one button in order.
        row = openingEventID.Count;
        CreateButtons();

        for (int i = 0; i < row; i++)
        {
            EventCheatList button = (EventCheatList)GetButtonByPosition(0, i);
            button.Set(openingEventID[i]);
        }
    }

    public void SetEventList(int _x)
    {
        // The page moves by _x and is clamped to 0..npcIDList.Count. With 3 NPCs, page 3 plus 1
        // stays at 3, and page 0 minus 1 stays at 0.
        currentPageIndex += _x;

        if(currentPageIndex < 0)
        {
            currentPageIndex = 0;
        }
        if(currentPageIndex > npcIDList.Count)
        {
            currentPageIndex = npcIDList.Count;
        }

        ResetLayout();
        SetLayoutColumnAndRow(0, 0);

        string tmpIDTxt = "NEUTRAL";
        List<ChemistEventEnum.ChemistEventID> neutralList = eventIDList.FindAll(_temp => _temp.ToString().Contains(tmpIDTxt.ToString()));

        if (currentPageIndex > 0)
        {
            tmpIDTxt = npcIDList[currentPageIndex - 1].ToString();
        }

        // Matching is a substring test on enum names, so every event whose name contains the
        // filter text is listed.
        neutralList = eventIDList.FindAll(_temp => _temp.ToString().Contains(tmpIDTxt));

        ClearButtons();
        // The grid is rebuilt to the match count, so buttons from the previous page are replaced
        // rather than reused.
        row = neutralList.Count;
        CreateButtons();

        for (int i = 0; i < row; i++)
        {
            EventCheatList button = (EventCheatList)GetButtonByPosition(0, i);
            button.Set(neutralList[i]);
        }
        eventHeaderTxt.text = tmpIDTxt;
    }
}
