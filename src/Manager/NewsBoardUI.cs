/*
 * Shows bulletin news one item at a time. Each Call copies the event manager's bulletin keys, sets
 * the page counter to that count, shows either the bulletin panel or the no-news panel, and fills
 * title and body from localized text built from the current key. Horizontal navigation pages
 * through the items, and showing the UI requests the bulletin tutorial after 0.1s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NewsBoardUI : ChemistCustomUI
{
    readonly string PREFIX_TITLE = "BULLETIN_TITLE_";
    readonly string PREFIX_CONTENT = "BULLETIN_CONTENT_";

    NewsBoardLayout newsBoardLayout;

    [SerializeField]
    TextMeshProUGUI titleTxt, contentTxt;

    [SerializeField]
    GameObject bulletinContainer, noNewsInfo;

    [SerializeField]
    PageCounter newsInfoCounter;

    List<string> bulletinList;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        bulletinList = new List<string>();

    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        RefreshNewsBoard();
    }

    protected override void SHOW_UI()
    {
        base.SHOW_UI();
        LeanTween.value(0, 1, 0.1f).setOnComplete(() =>
        {
            UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.BULLETIN_BOARD);

        });
    }

    void RefreshNewsBoard()
    {
        bulletinList.Clear();
        foreach (string key in ChemistEventManager.GET_BULLETIN_NEWS_LIST)
        {
            bulletinList.Add(key);

        }

        newsInfoCounter.Init(bulletinList.Count, 1);

        bulletinContainer.SetActive(newsInfoCounter.GetTotal > 0);
        noNewsInfo.SetActive(newsInfoCounter.GetTotal <= 0);
        if (bulletinList.Count > 0)
        {
            SetNewsContent();
        }

    }


    void SetNewsContent()
    {
        // The counter is 1-based, so page 1 reads bulletinList[0]; a key K gives text keys
        // Bulletin/BULLETIN_TITLE_K and Bulletin/BULLETIN_CONTENT_K.
        string _id = bulletinList[newsInfoCounter.GetCurrent - 1];
        titleTxt.text = FungsiJagat.GetLocalizeText("Bulletin/" + PREFIX_TITLE + _id);
        contentTxt.text = FungsiJagat.GetLocalizeText("Bulletin/" + PREFIX_CONTENT + _id);
    }

    public override void Navigate(int _x, int _y)
    {
        // Vertical input is ignored, and with no bulletins nothing changes, so SetNewsContent
        // never reads an empty list.
        if(_x == 0)
        {
            return;
        }
        if(newsInfoCounter.GetTotal <= 0)
        {
            return;
        }

        newsInfoCounter.Change(_x);
        SetNewsContent();
        
    }

    public override void OnXButtonPress()
    {
        
    }

}
