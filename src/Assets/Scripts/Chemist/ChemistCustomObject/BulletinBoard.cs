/*
 * Board object that flags pending bulletin news and opens the news UI when the player uses it.
 * Awake reads the current news flag into gotUpdate, shows or hides the quest hint to match, and
 * subscribes to the news-update event, which repeats that refresh. OnDestroy unsubscribes so the
 * static event keeps no handler for a destroyed board.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BulletinBoard : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;
    [SerializeField] private InteractionEnum.InteractionID interactionID;

    [SerializeField] GameObject questHint;

    /// <summary>
    /// Copy of ChemistEventManager.HAVE_BULLETIN_NEWS, refreshed in Awake and on each update event.
    /// </summary>
    bool gotUpdate;

    void Awake()
    {
        SetObjectDepth();
        InitChemistCustomObject();
        ChemistEventManager.OnBulletinNewsUpdate += CheckBulletinUpdate;

        gotUpdate = ChemistEventManager.HAVE_BULLETIN_NEWS;

        questHint.SetActive(gotUpdate);
    }

    void OnDestroy()
    {
        ChemistEventManager.OnBulletinNewsUpdate -= CheckBulletinUpdate;
    }

    #region INTERACTION

    public void Interact(MainCharacter chara)
    {
        if (chara is PlayerCharacter)
        {
            UIManager.NEWS_BOARD_UI.Call();
        }
    }

    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            // The extra-info popup stays hidden while news is pending, so only the quest hint
            // shows in that case.
            if (extraInfo != null && !gotUpdate)
            {
                extraInfo.SetActive(true);
            }

            this.isActive = true;
        } else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }
            this.isActive = false;
        }
    }
    #endregion

    public override void OnTriggerEnter()
    {

    }

    public bool IsInteractable()
    {
        return true;
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return this.name;
    }

    void CheckBulletinUpdate(object s, EventArgs e)
    {
        gotUpdate = ChemistEventManager.HAVE_BULLETIN_NEWS;

        questHint.SetActive(gotUpdate);
    }
}
