/*
 * Shows journal note pages over a dimmed backdrop while the game is paused. The item overload
 * builds the text of every page from the note state list and lets the player page through them
 * with the page counter. The capsule overload marks the capsule as found, shows that single page,
 * and gives the player the matching journal item if they hold none. Both set Time.timeScale to 0
 * and block input until the 0.2 s backdrop fade ends; Remove and the circle button set it back to
 * 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class NoteUI : ChemistCustomUI {
    /// <summary>
    /// Page count handed to the page counter. Navigate indexes noteTextList by the counter, so the
    /// note state list needs at least this many entries.
    /// </summary>
    const int TOTAL_PAGE = 5;

    /// <summary>
    /// Prefixes to which SetNoteText appends the 1-based page number.
    /// </summary>
    const string PLAINS_NOTE = "NOTE_CHEMIST_JOURNAL_PLAINS_0";
    const string SNOW_NOTE = "NOTE_CHEMIST_JOURNAL_SNOW_0";
    const string DESERT_NOTE = "NOTE_CHEMIST_JOURNAL_DESERT_0";

    [Header("Note Props")]
    [SerializeField] GameObject noteContainer = default;
    [SerializeField] TextMeshProUGUI noteTxt = default;
    [SerializeField] PageCounter notePageCounter = default; 

    List<string> noteTextList;

    [Header("Blackscreen")]
    [SerializeField] tk2dBaseSprite blackscreen = default;

    [SerializeField] AudioEnum.SFXID notePopUpSFX = default;
    [SerializeField] AudioEnum.SFXID changePageSFX = default;

    public override void InitChemistCustomUI() {
        base.InitChemistCustomUI();

        noteTextList = new List<string>();
    }

    public void Call(ItemEnum.ItemID _noteID, int _pageID = 0) {
        base.Call();
        noteContainer.SetActive(false);
        _canInput = false;
        _canNavigate = false;
        Time.timeScale = 0;

        Chemist_SFX.PLAY_SFX_UI(notePopUpSFX);

        //blackscreen fade in
        Color _c = blackscreen.color;

        // setIgnoreTimeScale lets the fade run while timeScale is 0.
        LeanTween.value(0, StaticParameter.BLACKSCREEN_ALPHA, 0.2f).setIgnoreTimeScale(true).setOnUpdate((float _a)=>
        {
            _c.a = _a;
            blackscreen.color = _c;
        }).setOnComplete(()=>
        {
            noteContainer.SetActive(true);
            _canInput = true;
            _canNavigate = true;
            // _pageID is 0-based while the counter is 1-based, so page 0 shows as 1.
            notePageCounter.Init(TOTAL_PAGE, _pageID + 1);
            notePageCounter.gameObject.SetActive(true);

            SetNoteText(_noteID);
            noteTxt.text = noteTextList[_pageID];
        });
    }

    public void Call(GlobalEnum.CapsuleID _capsuleID)
    {
        base.Call();

        // Marks this capsule as found before anything is shown.
        ChemistObjectManager.capsuleDict[_capsuleID] = true;

        noteContainer.SetActive(false);
        _canInput = false;
        _canNavigate = false;
        Time.timeScale = 0;

        Chemist_SFX.PLAY_SFX_UI(notePopUpSFX);

        //blackscreen fade in
        Color _c = blackscreen.color;

        LeanTween.value(0, StaticParameter.BLACKSCREEN_ALPHA, 0.2f).setIgnoreTimeScale(true).setOnUpdate((float _a) =>
        {
            _c.a = _a;
            blackscreen.color = _c;
        }).setOnComplete(() =>
        {
            string _capsuleIDTempCode = _capsuleID.ToString();
            // Reads the last character of the enum name as a digit, so a name ending in _03 gives
            // 3. A name ending in a non-digit makes int.Parse throw.
            int _pageID = int.Parse(_capsuleIDTempCode.Substring(_capsuleIDTempCode.Length - 1));

            noteContainer.SetActive(true);
            _canInput = true;
            // Navigation stays off and the counter is hidden, so only this one page is shown.
            notePageCounter.gameObject.SetActive(false);

            // Stays EMPTY if the capsule name matches none of the three journals.
            ItemEnum.ItemID _itemID = ItemEnum.ItemID.EMPTY;

            if (_capsuleID.ToString().Contains("NOTE_CHEMIST_JOURNAL_PLAINS"))
            {
                _itemID = ItemEnum.ItemID.NOTE_CHEMIST_JOURNAL_PLAINS;
            }
                
            if(_capsuleID.ToString().Contains("NOTE_CHEMIST_JOURNAL_SNOW"))
            {
                _itemID = ItemEnum.ItemID.NOTE_CHEMIST_JOURNAL_SNOW;
            }

            if(_capsuleID.ToString().Contains("NOTE_CHEMIST_JOURNAL_DESERT"))
            {
                _itemID = ItemEnum.ItemID.NOTE_CHEMIST_JOURNAL_DESERT;
            }

            SetNoteText(_itemID);
            // The page text comes straight from the capsule name, not from noteTextList.
            noteTxt.text = GetLocalizeNoteText(_capsuleID.ToString());

            // Adds the journal item only the first time, when the player holds none.
            if (PlayerData.GetTotalItem(_itemID) <= 0)
            {
                ItemData _newItem = new ItemData();
                _newItem.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID));
                PlayerData.AddItem(_newItem, true);
            }

        });
    }

    protected override void Remove()
    {
        base.Remove();
        Time.timeScale = 1;
    }

    void SetNoteText(ItemEnum.ItemID _noteID)
    {
        noteTextList.Clear();

        List<bool> _noteCheckList = ChemistObjectManager.GET_NOTE_STATE_LIST(_noteID);
        int _currentNPCPage = 0;

        string _noteSource = "";

        switch(_noteID)
        {
            case ItemEnum.ItemID.NOTE_CHEMIST_JOURNAL_PLAINS:
                _noteSource = PLAINS_NOTE;
                break;

            case ItemEnum.ItemID.NOTE_CHEMIST_JOURNAL_SNOW:
                _noteSource = SNOW_NOTE;
                break;

            case ItemEnum.ItemID.NOTE_CHEMIST_JOURNAL_DESERT:
                _noteSource = DESERT_NOTE;
                break;
        }

        // Adds one entry per state flag. A found page i+1 gets the localized text of prefix plus
        // number, such as NOTE_CHEMIST_JOURNAL_PLAINS_0 + 1, and a missing one gets the
        // page-missing text. An ID outside the three journals leaves the prefix empty.
        for(int i = 0; i < _noteCheckList.Count; i++)
        {
            _currentNPCPage = i + 1;
            if(_noteCheckList[i])
            {
                noteTextList.Add(GetLocalizeNoteText(_noteSource + _currentNPCPage.ToString()));
            }
            else
            {
                noteTextList.Add(FungsiJagat.GetLocalizeText("UI/UI_PAGE_MISSING"));
            }
        }
    }

    public override void SetDefault() {
    }

    public override void Navigate(int _x, int _y) {

        if (_x == 0)
            return;

        notePageCounter.Change(_x);

        // GetCurrent is 1-based, hence the −1 for the list index.
        noteTxt.text = noteTextList[notePageCounter.GetCurrent-1];
        Chemist_SFX.PLAY_SFX_UI(changePageSFX);
    }


    public override void OnXButtonPress() {
        OnCircleButtonPress();
    }

    public override void OnCircleButtonPress() {
        Time.timeScale = 1;
        base.OnCircleButtonPress();
    }

    public void COMMAND(string _cmd)
    {
        GlobalEnum.CapsuleID _capsID = GlobalEnum.CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_03;
        // Parses a capsule enum name. Enum.Parse throws on an unknown name.
        _capsID = (GlobalEnum.CapsuleID)Enum.Parse(typeof(GlobalEnum.CapsuleID), _cmd);

        Call(_capsID);
    }

    string GetLocalizeNoteText(string _txt)
    {
        return FungsiJagat.GetLocalizeText("Note/" + _txt);
    }
}
