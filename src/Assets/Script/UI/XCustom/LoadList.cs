/*
 * Displays one save slot on the load screen: Set stores a SaveObject and slot number, and both Set
 * and RefreshButton switch between the empty and data views, redrawing portrait, name, playtime,
 * resources, badge and progress when data exists. InitChemistButton caches the portrait controller
 * and every child renderer and canvas, so it must run before SetLayer or any redraw.
 */
using System.Collections.Generic;
using Sirenix.Utilities;
using TMPro;
using UnityEngine;

public class LoadList : ChemistCustomButton
{
    [SerializeField] private CharacterCreationSprite characterPotrait;
    private CharacterCreationGenderAndHair genderAndHairController;

    [SerializeField] private TextMeshProUGUI characterName;
    [SerializeField] private TextMeshProUGUI playtimeTxt;
    [SerializeField] private TextMeshProUGUI progressTxt;
    [SerializeField] private TextMeshProUGUI goldTxt;
    [SerializeField] private TextMeshProUGUI woodTxt;
    [SerializeField] private TextMeshProUGUI stoneTxt;

    [SerializeField] private TextMeshProUGUI slotNumberTxt;
    [SerializeField] private GameObject dataContainer;
    [SerializeField] private GameObject noDataContainer;

    private SaveObject saveData;
    private SpriteRenderer[] spriteAr;
    private tk2dBaseSprite[] tk2dSpriteAr;
    private Canvas[] canvasAr;

    [SerializeField] private tk2dBaseSprite badgeIcon;

    private const string BLANK_SPRITE = "BLANK_FRAME";
    private const string BADGE_LEVEL_1 = "UI_ICON_APPROVAL_01";
    private const string BADGE_LEVEL_2 = "UI_ICON_APPROVAL_02";
    private const string BADGE_LEVEL_3 = "UI_ICON_APPROVAL_03";
    private const string BADGE_LEVEL_4 = "UI_ICON_APPROVAL_04";

    /// <summary>
    /// Channel indices passed to CharacterCreationSprite.ChangeColor, one per colour field of the
    /// save.
    /// </summary>
    private const int SKIN_COLOR_ID = 2;
    private const int HAIR_COLOR_ID = 4;
    private const int EYES_COLOR_ID = 5;
    private const int CAPE_COLOR_ID = 6;
    private const int CLOTH_COLOR_ID = 7;

    protected override void InitChemistButton()
    {
        base.InitChemistButton();
        genderAndHairController = characterPotrait.GetComponent<CharacterCreationGenderAndHair>();

        // Passing true includes inactive children, so renderers inside whichever container is
        // hidden still get sorting updates.
        spriteAr = GetComponentsInChildren<SpriteRenderer>(true);
        tk2dSpriteAr = GetComponentsInChildren<tk2dBaseSprite>(true);
        canvasAr = GetComponentsInChildren<Canvas>(true);
    }
    public void Set(SaveObject _saveData, int _idx = 0)
    {
        saveData = _saveData;
        // The label shows _idx as given, so callers choose whether numbering starts at 0 or 1.
        slotNumberTxt.text = string.Format("{0}", _idx);

        // A null save and one flagged isEmptyData are handled alike: only the empty view is shown
        // and nothing else is redrawn.
        if (saveData == null || saveData.isEmptyData)
        {
            dataContainer.SetActive(false);
            noDataContainer.SetActive(true);
            return;
        }
        
        noDataContainer.SetActive(false);
        dataContainer.SetActive(true);
        
        RefreshLoadList();
    }
    public void SetLayer(int _layer)
    {
        for (var i = 0; i < spriteAr.Length; i++)
        {
            spriteAr[i].sortingOrder = _layer;
        }

        for (var i = 0; i < tk2dSpriteAr.Length; i++)
        {
            tk2dSpriteAr[i].SortingOrder = _layer;
        }

        for (var i = 0; i < canvasAr.Length; i++)
        {
            canvasAr[i].sortingOrder = _layer;
        }

        // Set after the loops, so the badge always ends one step above the rest: SetLayer(10)
        // gives 10 to the other parts and 11 to the badge.
        badgeIcon.SortingOrder = _layer + 1;
    }

    public override void RefreshButton()
    {
        base.RefreshButton();

        // Repeats Set's empty check against the stored save, so a refresh after Set(null) keeps
        // the empty view.
        if (saveData == null || saveData.isEmptyData)
        {
            dataContainer.SetActive(false);
            noDataContainer.SetActive(true);
            return;
        }

        noDataContainer.SetActive(false);
        dataContainer.SetActive(true);
        
        RefreshLoadList();
    }
    
    private void RefreshLoadList()
    {
        playtimeTxt.text = FungsiJagat.FloatToTime(saveData.playTime, "HOUR");
            
        genderAndHairController.ChangeGender(saveData.gender, false);
        genderAndHairController.ChangeHair(saveData.hairID);

        characterPotrait.ChangeColor(SKIN_COLOR_ID, saveData.skinColor);
        characterPotrait.ChangeColor(HAIR_COLOR_ID, saveData.hairColor);
        characterPotrait.ChangeColor(EYES_COLOR_ID, saveData.eyesColor);
        characterPotrait.ChangeColor(CAPE_COLOR_ID, saveData.capeColor);
        characterPotrait.ChangeColor(CLOTH_COLOR_ID, saveData.clothColor);
            
        characterName.text = saveData.characterName;
        goldTxt.text = saveData.gold.ToString();
        woodTxt.text = saveData.wood.ToString();
        stoneTxt.text = saveData.stone.ToString();

        // Levels 0 to 4 each pick one sprite, 0 being a blank frame; any other value leaves the
        // previous sprite, possibly from another save shown earlier in this button.
        if (saveData.badgeLevel == 0)
        {
            badgeIcon.SetSprite(BLANK_SPRITE);
        }
        if (saveData.badgeLevel == 1)
        {
            badgeIcon.SetSprite(BADGE_LEVEL_1);
        }
        if (saveData.badgeLevel == 2)
        {
            badgeIcon.SetSprite(BADGE_LEVEL_2);
        }
        if (saveData.badgeLevel == 3)
        {
            badgeIcon.SetSprite(BADGE_LEVEL_3);
        }
        if (saveData.badgeLevel == 4)
        {
            badgeIcon.SetSprite(BADGE_LEVEL_4);
        }

        // Without event data the progress text is not updated and keeps its earlier value.
        if (saveData.eventStateData != null)
        {
            List<EventActiveState> progressionEvent = new List<EventActiveState>();
            for (var i = 0; i < saveData.eventStateData.Count; i++)
            {
                // Entries are cloned into new objects in a separate list, so
                // FILTER_PROGRESSION_EVENT, which takes the list by ref, never receives
                // saveData.eventStateData itself.
                var data = new EventActiveState();
                data.Clone(saveData.eventStateData[i]);
                progressionEvent.Add(data);
            }
            ChemistEventManager.FILTER_PROGRESSION_EVENT(ref progressionEvent);
                
            // Only filtered events in COMPLETED state count; the manager turns that count into the
            // number shown, so a result of 50 reads "50 %".
            var completeProgression = 0;
            for (var i = 0; i < progressionEvent.Count; i++)
            {
                if (progressionEvent[i].GetEventState == EventState.COMPLETED)
                    completeProgression += 1;
            }

            progressTxt.text = string.Format("{0} %", ChemistEventManager.EVENT_COMPLETE_PROGRESSION(completeProgression));
        }
    }

    public SaveObject GetSaveData => saveData;
}
