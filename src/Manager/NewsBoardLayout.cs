/*
 * Rebuilds the news list from the event manager's current bulletin keys: old buttons are cleared,
 * one row is made per key, and each button takes the key as its ID and label.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewsBoardLayout : JournalLayout
{
    List<string> contentList;

    public override void RefreshLayout()
    {
        ClearButtons();

        contentList = new List<string>();

        foreach(string key in ChemistEventManager.GET_BULLETIN_NEWS_LIST)
        {
            contentList.Add(key);
        }

        // row must be set before CreateButtons so the button count matches the key count; with no
        // keys it is 0 and the loop is skipped.
        row = contentList.Count;
        CreateButtons();

        for (int i = 0; i < row; i += 1)
        {
            NewsBoardButton button = (NewsBoardButton)GetButtonByPosition(0, i);
            button.SetBulletinInfoID(contentList[i]);
            button.buttonTxt.text = contentList[i];
            button.listID = i;
            button.AssignButtonListPosition();
        }
    }
}
