/*
 * Base journal tab: a grid layout with a left container that slides and fades in or out when the
 * tab is shown or hidden, plus two JournalInfo pages exposed to the journal controller.
 * RefreshJournalLayout collects the container's sprites, which the per-frame update fades during
 * each 0.1-second tween. Subclasses override SetJournalLayout and RefreshJournalLayout to build
 * and label rows. InitChemistCustomLayout must run first, since it creates the lists and records
 * the resting and hidden positions.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class JournalLayout : ChemistGridUILayout
{
    enum JournalLayoutState { DEFAULT, SHOW, HIDE }
    JournalLayoutState animationState;
    [SerializeField] Transform journalLeftContainer;
    [SerializeField] JournalInfo journalInfo;
    [SerializeField] JournalInfo journalInfo2;

    Vector3 modifyMove;
    Vector3 defaultPos;
    /// <summary>
    /// Hidden spot, 50 units left of the container's resting position once InitChemistCustomLayout
    /// runs.
    /// </summary>
    Vector3 hidePos = StaticParameter.VECTOR_ZERO;
    bool withAnimation = true;

    float timeElapsed;
    float stateLength;

    List<tk2dBaseSprite> spriteList;
    List<TextMeshProUGUI> textList;

    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();
        spriteList = new List<tk2dBaseSprite>();
        textList = new List<TextMeshProUGUI>();
        defaultPos = journalLeftContainer.transform.localPosition;
        modifyMove = defaultPos;
        hidePos = journalLeftContainer.transform.localPosition;
        hidePos.x -= 50;
        stateLength = 0.1f;
    }

    public override void ChemistLayoutUpdate()
    {
        base.ChemistLayoutUpdate();
        // Unscaled time keeps the tween running while the journal holds Time.timeScale at 0, and
        // clamping to stateLength keeps the end values exact. Example for SHOW at 0.05 s: x is
        // halfway, 25 units left of rest, and alpha is 0.5.
        timeElapsed += Time.unscaledDeltaTime;
        float tempTime = Mathf.Min(timeElapsed, stateLength);
        float alpha = 0;

        switch (animationState)
        {
            case JournalLayoutState.SHOW:
                modifyMove.x = (float)Tweening.Linear(tempTime, hidePos.x, defaultPos.x - hidePos.x, stateLength);
                alpha = (float)Tweening.Linear(tempTime, 0, 1, stateLength);
                SetLeftContainerAlpha(alpha);
                journalLeftContainer.transform.localPosition = modifyMove;
                // Once the duration passes, the state returns to DEFAULT and the container stays
                // where the last frame left it.
                if (timeElapsed >= stateLength)
                {
                    timeElapsed = 0;
                    animationState = JournalLayoutState.DEFAULT;
                }
                break;

            case JournalLayoutState.HIDE:
                modifyMove.x = (float)Tweening.Linear(tempTime, defaultPos.x, hidePos.x - defaultPos.x, stateLength);
                alpha = (float)Tweening.Linear(tempTime, 1, -1, stateLength);
                SetLeftContainerAlpha(alpha);
                journalLeftContainer.transform.localPosition = modifyMove;
                if (timeElapsed >= stateLength)
                {
                    timeElapsed = 0;
                    animationState = JournalLayoutState.DEFAULT;
                }
                break;

            default:
                break;
        }
    }

    public override void Hide()
    {
        base.Hide();
        if (journalInfo2 != null) journalInfo2.gameObject.SetActive(false);
        if (withAnimation)
        {
            timeElapsed = 0;
            animationState = JournalLayoutState.HIDE;
            // Snaps to the resting position first, so the slide out starts from there even if a
            // show was still running.
            journalLeftContainer.transform.localPosition = defaultPos;
        }
    }

    public void HideLeftContainer()
    {
        if (journalInfo2 != null) journalInfo2.gameObject.SetActive(false);
        if (withAnimation)
        {
            timeElapsed = 0;
            animationState = JournalLayoutState.HIDE;
            journalLeftContainer.transform.localPosition = defaultPos;
        }
    }

    public override void Show()
    {
        base.Show();
        if (journalInfo2 != null) journalInfo2.gameObject.SetActive(true);
        if (withAnimation)
        {
            timeElapsed = 0;
            animationState = JournalLayoutState.SHOW;
            journalLeftContainer.transform.localPosition = hidePos;
        }
    }

    public void ChangeSubTitle(string _text)
    {
    }

    void SetLeftContainerAlpha(float _a)
    {
        // Only the collected sprites are faded, and null entries are skipped.
        for(int i = 0; i < spriteList.Count; i++)
        {
            if(spriteList[i] != null)
            {
                Color tempColor = spriteList[i].color;
                tempColor.a = _a;
                spriteList[i].color = tempColor;
            }
        }
    }

    public virtual void SetJournalLayout() 
    { 
    }

    public virtual void RefreshJournalLayout()
    {
        // Children are gathered including inactive ones, and sprites named OVERLAY_FRAME are left
        // out of the fade list.
        tk2dBaseSprite[] tempTKSprite = journalLeftContainer.GetComponentsInChildren<tk2dBaseSprite>(true);
        TextMeshProUGUI[] tempProUGUI = journalLeftContainer.GetComponentsInChildren<TextMeshProUGUI>(true);

        spriteList.Clear();
        for (int i = 0; i < tempTKSprite.Length; i++)
        {
            if (tempTKSprite[i].name != "OVERLAY_FRAME")
            {
                spriteList.Add(tempTKSprite[i]);
            }
        }

        textList.Clear();
        for (int i = 0; i < tempProUGUI.Length; i++)
        {
            textList.Add(tempProUGUI[i]);
        }
    }

    public JournalInfo GetJournalInfo
    {
        get { return journalInfo; }
    }

    public JournalInfo GetJournalInfo2
    {
        get { return journalInfo2; }
    }
}
