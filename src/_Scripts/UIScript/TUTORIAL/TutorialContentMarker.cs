/*
 * Treats each direct child of this object as one tutorial page, in hierarchy order, and shows one
 * page at a time. Awake gathers the pages and every ControlLegendButton beneath them, inactive
 * ones included. Show opens on the first page, and Set switches to a zero-based page index.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialContentMarker : MonoBehaviour
{
    private List<GameObject> tutorialContentList;
    private List<ControlLegendButton> controlLegendButtonList;

    private void Awake()
    {
        tutorialContentList = new List<GameObject>();
        controlLegendButtonList = new List<ControlLegendButton>();

        // Only direct children become pages; deeper objects are not counted.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject _content = transform.GetChild(i).gameObject;
            tutorialContentList.Add(_content);
        }

        for (int i = 0; i < tutorialContentList.Count; i++)
        {
            ControlLegendButton[] _controlLegendButtonArr = tutorialContentList[i].GetComponentsInChildren<ControlLegendButton>(true);
            foreach (ControlLegendButton b in _controlLegendButtonArr)
            {
                controlLegendButtonList.Add(b);
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);

        for (int i = 1; i < tutorialContentList.Count; i++)
        {
            tutorialContentList[i].SetActive(false);
        }

        // Needs at least one child page; with none, index 0 throws.
        tutorialContentList[0].SetActive(true);
    }

    public void Set(int _page)
    {
        for (int i = 0; i < tutorialContentList.Count; i++)
        {
            tutorialContentList[i].SetActive(false);
        }

        // _page is zero-based; an index outside the page count throws after all pages have already
        // been hidden.
        tutorialContentList[_page].SetActive(true);
    }

    #region ----- GET SET -----

    public int tutorialTotalPage
    {
        get
        {
            return tutorialContentList.Count;
        }
    }

    #endregion
}
