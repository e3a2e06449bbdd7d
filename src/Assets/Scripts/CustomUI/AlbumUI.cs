/*
 * On Call it sizes the page counter to the picture count, never below one, and shows the counter's
 * current page. Horizontal navigation changes the page, redraws it and plays a sound, while
 * vertical input is ignored. The X button is routed to the base circle-button handling.
 */
using System.Collections.Generic;
using UnityEngine;

//The album : one picture a page, flipped with left / right
public class AlbumUI : ChemistCustomUI
{
    [Header("Album Props")]
    [SerializeField] private tk2dSprite albumPicture;
    [SerializeField] private List<string> albumPictureList;//sprite of each page
    [SerializeField] private PageCounter albumPageCounter;

    [SerializeField] private AudioEnum.SFXID changePageSFX;

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        // The minimum of one keeps the counter usable for an empty list, where ShowPage just hides
        // the picture.
        albumPageCounter.Init(Mathf.Max(albumPictureList.Count, 1));
        ShowPage();
    }

    public override void SetDefault()
    {
    }

    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();
        albumPageCounter.PageCounterUpdate();
    }

    public override void Navigate(int _x, int _y)
    {
        if (_x == 0)
            return;

        ChangeUIPage(_x);
    }

    public override void ChangeUIPage(int _pageDir)
    {
        albumPageCounter.Change(_pageDir);
        ShowPage();
        Chemist_SFX.PLAY_SFX_UI(changePageSFX);
    }

    public override void OnXButtonPress()
    {
        base.OnCircleButtonPress();
    }

    private void ShowPage()
    {
        if (albumPictureList.Count <= 0)
        {
            albumPicture.gameObject.SetActive(false);
            return;
        }

        albumPicture.gameObject.SetActive(true);
        // The counter is read as 1-based, so page 1 shows albumPictureList[0].
        albumPicture.SetSprite(albumPictureList[albumPageCounter.GetCurrent - 1]);
    }
}
