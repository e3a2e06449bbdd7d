/*
 * Plays the quest-complete banner. Call fills the title and info text, moves the panel into place
 * and asks the game HUD to hide, passing AnimationPlay as the callback that starts the show.
 * AnimationPlay slides and fades in the frame, fades in the text, divider and stamp, then starts
 * the stamp sprite animation. Frame 21 of that animation plays the stamp sound, and its end event
 * goes to OnStampAnimComplete, which either runs the FP level-up first or goes straight to
 * BackToGame. BackToGame fades everything out, deactivates the panel and shows the HUD again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Cynobex.SpritedowAnimator;

public class QuestCompleteUI : MonoBehaviour
{
    private const string FP1 = "FP1";

    private const string FP2 = "FP2";

    private const string FP3 = "FP3";

    private const string DISEASE_INTRO = "QUEST_MAIN_DISEASE_INTRO";

    [SerializeField]
    private Vector3 APPEAR_POSITION;

    [SerializeField]
    private Vector3 DEST_POSITION;

    [SerializeField]
    private GameObject frameContainer;

    [SerializeField]
    private GameObject completeInfoContainer;

    [SerializeField]
    private TextMeshProUGUI questNameTxt;
    [SerializeField]
    private TextMeshProUGUI infoTxt;
    [SerializeField]
    private tk2dBaseSprite dividerSprite;
    [SerializeField]
    private List<tk2dBaseSprite> frameList;

    [SerializeField]
    private SpriteRenderer stampSprite;

    [SerializeField]
    private Sprite blankFrame;

    [SerializeField]
    private SpriteAnimator questStampAnim;

    /// <summary>
    /// Set by Call when an NPC is given; at the end of the stamp animation it decides whether
    /// FPLevelUp runs before the panel closes.
    /// </summary>
    private bool isFPLevelUp;
    [SerializeField]
    private FPLevelUpAnim FPLevelUp;

    private string currentQuestID;

    private bool isUniqueQuest;
    /// <summary>
    /// Quest IDs whose completion sets isUniqueQuest; filled once in Awake.
    /// </summary>
    private List<string> UNIQUE_LIST = new List<string>();

    [SerializeField]
    private AudioEnum.SFXID questStampSFX;
    [SerializeField]
    private AudioEnum.SFXID questCompleteSFX;

    private QuestEnum.QuestType questType;

    private void Awake()
    {
        // Parks the panel off-screen with every element fully transparent until Call moves it in.
        transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        SetFrameAlpha(0f);
        SetQuestTextAlpha(0f);
        SetInfoTextAlpha(0f);
        SetDividerAlpha(0f);
        SetStampAlpha(0f);

        // The end event continues to either the close step or the FP level-up step.
        questStampAnim.AddCustomEvent(21).AddListener(PlayStampSFX);
        questStampAnim.AddCustomEventAtEnd().AddListener(OnStampAnimComplete);
        questStampAnim.gameObject.SetActive(false);
        // FPLevelUp reports completion through an EventHandler, so it is wired to the two-argument
        // BackToGame overload.
        FPLevelUp.OnFPUnlockComplete = new EventHandler(BackToGame);

        UNIQUE_LIST.Add(DISEASE_INTRO);
    }

    public void Call(string _questID, NPCEnum.NpcID _npcID = NPCEnum.NpcID.NONE)
    {

        gameObject.SetActive(true);
        transform.localPosition = DEST_POSITION;
        // AnimationPlay is handed to the HUD hide as its callback rather than started here.
        UIManager.GAME_HUD.Hide(AnimationPlay);

        completeInfoContainer.SetActive(true);

        questNameTxt.text = GetQuestTitle(_questID);

        infoTxt.text = GetQuestComplete;

        isFPLevelUp = false;

        // With an NPC, FPLevelUp is prepared with that NPC's current FP level; with NONE the
        // level-up step is skipped.
        if (_npcID != NPCEnum.NpcID.NONE)
        {
            int _fpLevel = NPCManager.GET_NPC_DATA(_npcID).GetFPData.fpLevel;
            FPLevelUp.Set(_npcID, _fpLevel);
            isFPLevelUp = true;
        }

        // Hidden in both cases; it is shown later by FPLevelUp.Call once the stamp animation
        // finishes.
        FPLevelUp.Hide();

        isUniqueQuest = UNIQUE_LIST.Contains(_questID);
        currentQuestID = _questID;
    }

    private void AnimationPlay()
    {
        Chemist_SFX.PLAY_SFX_UI(questCompleteSFX);

        // Resets the stamp graphic so that a repeat showing starts from the blank frame.
        stampSprite.sprite = blankFrame;
        SetFrameAlpha(0f);
        SetQuestTextAlpha(0f);
        SetInfoTextAlpha(0f);
        SetDividerAlpha(0f);
        SetStampAlpha(0f);

        gameObject.SetActive(true);

        // The frame starts 5 units below its rest position and rises to 0 over 0.2 s.
        Vector3 _temppos = StaticParameter.VECTOR_ZERO;

        _temppos.y = -5f;

        frameContainer.transform.localPosition = _temppos;

        LeanTween.moveLocalY(frameContainer, 0f, 0.2f);

        // Frame alpha stops at 200/255 (about 0.78), not full opacity; both BackToGame overloads
        // fade out from this same value.
        LeanTween.value(0f, 200f / 255f, 0.2f)
            .setOnUpdate(
            (float _a) =>
            {
                SetFrameAlpha(_a);
            }
            );

        // Text, divider and stamp fade in from 0.4 s to 0.6 s after the start.
        LeanTween.value(0f, 1f, 0.2f)
            .setDelay(0.4f)
            .setOnUpdate(
            (float _a) =>
            {
                SetQuestTextAlpha(_a);
                SetInfoTextAlpha(_a);
                SetDividerAlpha(_a);
                SetStampAlpha(_a);
            }
            );

        // A 0.1 s tween used only as a timer. At 0.7 s its completion pins every alpha to 1 and
        // starts the stamp animation at frame 0.
        LeanTween.value(0f, 1f, 0.1f)
            .setDelay(0.6f)
            .setOnComplete(
            () =>
            {
                questStampAnim.gameObject.SetActive(true);
                SetQuestTextAlpha(1f);
                SetInfoTextAlpha(1f);
                SetDividerAlpha(1f);
                SetStampAlpha(1f);
                questStampAnim.PlayStartingAtFrame(0, true, false, LoopType.repeat);
            }
            );
    }
    /// <summary>
    /// Color is a struct, so each setter copies the color, changes only alpha and assigns the copy
    /// back; assigning .a directly on the property would not compile.
    /// </summary>
    private void SetFrameAlpha(float _a)
    {
        for (int i = 0; i < frameList.Count; i++)
        {
            Color _tempColor = frameList[i].color;
            _tempColor.a = _a;
            frameList[i].color = _tempColor;
        }

    }
    private void SetQuestTextAlpha(float _a)
    {
        Color _tempColor = questNameTxt.color;
        _tempColor.a = _a;
        questNameTxt.color = _tempColor;
    }
    private void SetInfoTextAlpha(float _a)
    {
        Color _tempColor = infoTxt.color;
        _tempColor.a = _a;
        infoTxt.color = _tempColor;
    }
    private void SetDividerAlpha(float _a)
    {
        Color _tempColor = dividerSprite.color;
        _tempColor.a = _a;
        dividerSprite.color = _tempColor;
    }
    private void SetStampAlpha(float _a)
    {
        Color _tempColor = stampSprite.color;
        _tempColor.a = _a;
        stampSprite.color = _tempColor;
    }


    private void PlayStampSFX(BaseAnimator arg)
    {
        Chemist_SFX.PLAY_SFX_UI(questStampSFX);
    }

    /// <summary>
    /// With an FP level-up pending, the quest title fades out over 0.2 s before FPLevelUp.Call.
    /// FPLevelUp's completion event then runs the two-argument BackToGame.
    /// </summary>
    private void OnStampAnimComplete(BaseAnimator arg)
    {
        if (isFPLevelUp)
        {
            LeanTween.value(1f, 0f, 0.2f)
                .setOnUpdate(
                (float _a) =>
                {
                    SetQuestTextAlpha(_a);
                }
                )
                .setOnComplete(
                () =>
                {
                    FPLevelUp.Call();
                }
                );
        }
        else
        {
            BackToGame();
        }
    }

    /// <summary>
    /// Close path after the FP level-up. The quest title is not faded here because
    /// OnStampAnimComplete already faded it. Everything else fades out over 0.2 s, and the panel
    /// closes after a further 1 s + 0.1 s.
    /// </summary>
    private void BackToGame(object s, EventArgs e)
    {
        FPLevelUp.Hide();

        LeanTween.value(200f / 255f, 0f, 0.2f)
            .setOnUpdate(
            (float _a) =>
            {
                SetFrameAlpha(_a);
            }
            );

        LeanTween.value(1f, 0f, 0.2f)
            .setOnUpdate(
            (float _a) =>
            {
                SetInfoTextAlpha(_a);
                SetDividerAlpha(_a);
                SetStampAlpha(_a);
            }
            );

        LeanTween.value(1f, 0f, 0.1f)
            .setDelay(1f)
            .setOnComplete(
            () =>
            {
                gameObject.SetActive(false);
                UIManager.GAME_HUD.Show();
            }
            );
    }

    /// <summary>
    /// Close path without FP level-up. The frame fades from 200/255 and the texts, divider and
    /// stamp fade from 1 to 0, all over 0.2 s. The delayed tween then deactivates the panel and
    /// shows the HUD about 1.1 s after this call.
    /// </summary>
    private void BackToGame()
    {
        FPLevelUp.Hide();

        LeanTween.value(200f / 255f, 0f, 0.2f)
            .setOnUpdate(
            (float _a) =>
            {
                SetFrameAlpha(_a);
            }
            );

        LeanTween.value(1f, 0f, 0.2f)
            .setOnUpdate(
            (float _a) =>
            {
                SetQuestTextAlpha(_a);
                SetInfoTextAlpha(_a);
                SetDividerAlpha(_a);
                SetStampAlpha(_a);
            }
            );

        LeanTween.value(1f, 0f, 0.1f)
            .setDelay(1f)
            .setOnComplete(
            () =>
            {
                gameObject.SetActive(false);
                UIManager.GAME_HUD.Show();
            }
            );
    }

    /// <summary>
    /// Titles are looked up by prefixing the quest ID with "Quest/".
    /// </summary>
    private string GetQuestTitle(string _questID)
    {
        return FungsiJagat.GetLocalizeText("Quest/" + _questID);
    }

    private string GetQuestComplete
    {
        get
        {
            return FungsiJagat.GetLocalizeText("UI/UI_HUD_INFO_QUEST_COMPLETE");
        }
    }
}
