/*
 * Shows a paged tutorial popup for a TutorialID and pauses the game while it is open.
 * InitChemistCustomUI maps each child TutorialContentMarker to the TutorialID that matches its
 * object name. Call plays a tutorial only if TutorialManager reports it ACTIVE, then marks it
 * PLAYED and adds a journal notification. A PageCounter tracks the 1-based page, and Navigate
 * keeps the marker's zero-based page in step. Only X on the last page closes the popup, and it
 * restores the time scale before removal.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class TutorialUI : ChemistCustomUI
{
    [SerializeField]
    private TextMeshProUGUI tutorialTitleTxt = null;
    [SerializeField]
    private PageCounter tutorialInfoCounter = null;
    [SerializeField]
    private GameObject closeButtonHint = null;

    private List<GameObject> tutorialContentList;
    private TutorialContentMarker selectedTutorialContent;

    // Every tutorial content saved in here.
    private Dictionary<TutorialEnum.TutorialID, TutorialContentMarker> tutorialDict = new Dictionary<TutorialEnum.TutorialID, TutorialContentMarker>();

    [SerializeField]
    private AudioEnum.SFXID tutorialPopSFX = new AudioEnum.SFXID();

    public override void InitChemistCustomUI()
    {
        // UI Initialization

        base.InitChemistCustomUI();

        // Generate Tutorial Dictionary

        List<TutorialEnum.TutorialID> _tutorialList = System.Enum.GetValues(typeof(TutorialEnum.TutorialID)).Cast<TutorialEnum.TutorialID>().ToList();

        TutorialEnum.TutorialID _tutorialId = TutorialEnum.TutorialID.NONE;
        // Without the include-inactive flag, only markers on objects active at init time are
        // found.
        TutorialContentMarker[] _tutorialContentMarker = GetComponentsInChildren<TutorialContentMarker>();
        for (int i = 0; i < _tutorialContentMarker.Length; i++)
        {
            // Ensure that the gameobject exist in Enum
            if (System.Enum.TryParse<TutorialEnum.TutorialID>(_tutorialContentMarker[i].name, true, out _tutorialId))
            {
                _tutorialId = (TutorialEnum.TutorialID)System.Enum.Parse(typeof(TutorialEnum.TutorialID), _tutorialContentMarker[i].name, true);
                // Names match case-insensitively; two markers that resolve to the same ID make Add
                // throw on the duplicate key.
                tutorialDict.Add(_tutorialId, _tutorialContentMarker[i]);
            }
        }

        // Init Tutorial
        tutorialContentList = new List<GameObject>();
    }

    public void Call(TutorialEnum.TutorialID _tutorialID)
    {
        // Check First if this tutorialID supposed to be played or not
        if (TutorialManager.GET_TUTORIAL_STATE(_tutorialID) != TutorialEnum.TutorialState.ACTIVE)
            return;

        base.Call(true);

        // Hides every registered marker so only the selected one can be visible.
        HideTutorialContent();

        tutorialContentList.Clear();

        // Throws if no marker was registered for this ID.
        selectedTutorialContent = tutorialDict[_tutorialID];

        selectedTutorialContent.Show();

        // The counter starts at page 1 of the marker's page count.
        tutorialInfoCounter.Init(selectedTutorialContent.tutorialTotalPage, 1);

        tutorialInfoCounter.gameObject.SetActive(selectedTutorialContent.tutorialTotalPage > 1);
        // With a single page the counter is hidden; the close hint shows once the counter's
        // current page equals its total.
        closeButtonHint.SetActive(tutorialInfoCounter.GetCurrent == tutorialInfoCounter.GetTotal);

        JournalNotificationManager.ADD_NOTIFICATION(_tutorialID);

        // Marking it PLAYED makes later calls for the same ID stop at the state check.
        TutorialManager.SET_TUTORIAL_STATE(_tutorialID, TutorialEnum.TutorialState.PLAYED);

        tutorialTitleTxt.text = FungsiJagat.GetLocalizeText("Tutorial/TUTORIAL_" + _tutorialID.ToString() + "_TITLE");

        // Freezes scaled-time gameplay until OnXButtonPress sets the scale back to 1.
        Time.timeScale = 0f;

        Chemist_SFX.PLAY_SFX_UI(tutorialPopSFX);
    }

    private void HideTutorialContent()
    {
        for (int i = 0; i < tutorialDict.Count; i++)
        {
            tutorialDict.Values.ElementAt(i).gameObject.SetActive(false);
        }
    }

    protected override void SHOW_UI()
    {
        base.SHOW_UI();

        Vector3 _modifyVec = transform.localPosition;
        // Pushes the UI to local z 10 each time it is shown.
        _modifyVec.z = 10f;
        transform.localPosition = _modifyVec;
    }

    public override void ChemistCustomUIUpdate()
    {
        tutorialInfoCounter.PageCounterUpdate();
    }

    public override void Navigate(int _x, int _y)
    {
        // Only horizontal input turns pages.
        if (_x == 0)
            return;

        if (selectedTutorialContent == null)
            return;

        tutorialInfoCounter.Change(_x);
        // The counter is 1-based and marker pages are 0-based: counter page 2 shows child index 1.
        selectedTutorialContent.Set(tutorialInfoCounter.GetCurrent - 1);
        closeButtonHint.SetActive(tutorialInfoCounter.GetCurrent == tutorialInfoCounter.GetTotal);
    }

    public override void OnXButtonPress()
    {
        // Before the last page, X does nothing.
        if (tutorialInfoCounter.GetCurrent >= tutorialInfoCounter.GetTotal)
        {
            Time.timeScale = 1f;

            // Removal waits for a 0.1 s tween after time resumes.
            LeanTween.value(0f, 1f, 0.1f)
                .setOnComplete(
                () =>
                {
                    Remove();
                });
        }
    }

    /// <summary>
    /// Left empty so the circle button cannot close the tutorial.
    /// </summary>
    public override void OnCircleButtonPress()
    {
    }
}
