/*
 * Drives the quest HUD. QuestHUD listens for quest and trust events and passes each one to two
 * animated panels: a QuestTracker that shows the tracked quest with its requirements, and a
 * QuestUpdateInfoUINew pop-up. If a panel is mid-animation (isAnimating for the tracker,
 * isAnimating2 for the pop-up) or the game HUD is inactive, the event is stored as a
 * QuestHUDTicket in ticketList or updateTicketList. When an animation ends, its callback leads to
 * CheckNextTicket or CheckNextTicket2, which pop the oldest ticket and replay it. QuestTracker and
 * QuestHUDList draw a title, an icon and requirement rows, size their frames to the text, and move
 * in and out with LeanTween tweens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QuestHUD : MonoBehaviour
{
    /// <summary>
    /// Ticket type tags. CheckNextTicket and CheckNextTicket2 switch on these exact strings and
    /// have no default case, so a ticket with any other type is popped and nothing runs for it.
    /// </summary>
    private const string ADD_TICKET_ID      = "TICKET_ADD";
    private const string COMPLETE_TICKET_ID = "TICKET_COMPLETE";
    private const string UPDATE_TICKET_ID   = "TICKET_UPDATE";
    private const int    QUEST_HUD_COUNT    = 1;

    /// <summary>
    /// Trace of HUD actions, serialized so it shows in the Inspector. Queued tickets and started
    /// animations append to it, and nothing in this class reads or clears it.
    /// </summary>
    [SerializeField]
    private List<string>  tempList = new List<string>();
    [SerializeField]
    private QuestTracker  questTracker;
    [SerializeField]
    private List<QuestHUDTicket> ticketList;
    [SerializeField]
    private List<QuestHUDTicket> updateTicketList;
    [SerializeField]
    private QuestUpdateInfoUINew questUpdateInfo;

    /// <summary>
    /// True while the tracker is animating, so new events are queued instead of shown. isAnimating2
    /// does the same for questUpdateInfo, and each flag is cleared by its panel's completion path
    /// or by a reset.
    /// </summary>
    private bool isAnimating;
    private bool isAnimating2;

    [SerializeField] AudioEnum.SFXID questAddSFX;
    [SerializeField] AudioEnum.SFXID questUpdateSFX;

    /// <summary>
    /// Every static event subscribed here is removed in OnDestroy, so the static delegates stop
    /// calling into a destroyed HUD. The two panel callbacks are assigned with = rather than +=,
    /// which replaces any handler set earlier.
    /// </summary>
    private void Awake() 
    {
        QuestDataManager.OnQuestAdded         += this.OnQuestAdded;
        QuestDataManager.OnQuestUpdate        += this.OnQuestUpdate;
        QuestDataManager.OnQuestComplete      += this.OnQuestComplete;
        QuestDataManager.OnTargetQuestChange  += this.OnTargetQuestChange;
        QuestDataManager.OnQuestFail          += this.OnQuestFail;
        PlayerData.OnTrustPointChange         += this.OnTrustPointChange;

        questTracker.OnListUpdateComplete = this.OnListUpdateComplete;
        // Starts with the tracker hidden and its quest null, which AddQuest treats as an empty
        // slot to fill.
        questTracker.ResetQuestList();

        questUpdateInfo.OnQuestUpdateComplete = this.OnQuestUpdateComplete;

        ticketList          = new List<QuestHUDTicket>();
        updateTicketList    = new List<QuestHUDTicket>();
        isAnimating         = false;
        isAnimating2        = false;
    }

    private void OnDestroy()
    {
        QuestDataManager.OnQuestAdded         -= this.OnQuestAdded;
        QuestDataManager.OnQuestUpdate        -= this.OnQuestUpdate;
        QuestDataManager.OnQuestComplete      -= this.OnQuestComplete;
        QuestDataManager.OnTargetQuestChange  -= this.OnTargetQuestChange;
        QuestDataManager.OnQuestFail          -= this.OnQuestFail;
        PlayerData.OnTrustPointChange         -= this.OnTrustPointChange;
    }

    private void OnQuestAdded(object s, EventArgs e)
    {
        // The sender carries the quest. A sender that is not a QuestData throws
        // InvalidCastException here.
        QuestData     _data         = (QuestData)s;
        QuestHUDTicket _ticket;

        //---------------- questTracker ----------------
        if (isAnimating || !UIManager.GAME_HUD.isActive) // if is busy
        {
            _ticket = new QuestHUDTicket(_data, ADD_TICKET_ID);
            if (!ticketList.Contains(_ticket))
            {
                ticketList.Add(_ticket);
                tempList.Add(ADD_TICKET_ID);
            }
        }
        else // launch the quest it right now HUD
        {
            this.AddQuest(_data);
        }

        //---------------- questUpdateInfo ----------------
        if (isAnimating2 || !UIManager.GAME_HUD.isActive) // if is busy
        {
            _ticket = new QuestHUDTicket(_data, ADD_TICKET_ID);
            if (!updateTicketList.Contains(_ticket))
            {
                updateTicketList.Add(_ticket);
            }
        }
        else // launch the quest it right now HUD
        {
            this.AddQuest2(_data);
        }
    }

    /// <summary>
    /// Picks one of three cases. If IS_UPDATE_QUEST says the new quest continues the tracked one,
    /// the tracker swaps in the new data with a fade-in and plays questUpdateSFX. If the tracker is
    /// empty, Call slides it in. Otherwise the tracker keeps its quest and the queue moves on. Both
    /// animating branches set isAnimating first, so events raised during the animation are queued.
    /// </summary>
    private void AddQuest(QuestData _data)
    {
        if (QuestDataManager.IS_UPDATE_QUEST(questTracker.GetQuestData, _data))
        {
            isAnimating = true;
            questTracker.ContinueQuest(_data);
            Chemist_SFX.PLAY_SFX_UI(questUpdateSFX);
            tempList.Add("CONTINUE QUEST!");
        }
        else if (questTracker.GetQuestData == null)
        {
            isAnimating = true;
            questTracker.Call(_data);
            tempList.Add("ADD QUEST!");
        }
        else // done, check next quest
        {
            // The busy flag is left as it is. CheckNextTicket either replays the next ticket or,
            // if the queue is empty, clears isAnimating.
            CheckNextTicket();
        }
    }

    /// <summary>
    /// isAnimating2 stays set until questUpdateInfo raises OnQuestUpdateComplete.
    /// </summary>
    private void AddQuest2(QuestData _data)
    {
        questUpdateInfo.Call(_data);
        isAnimating2 = true;
    }

    /// <summary>
    /// Hides the tracker and drops every pending ticket for both panels. Nothing is called on
    /// questUpdateInfo; only its flag and queue are reset.
    /// </summary>
    private void ClearQuestHUD()
    {
        questTracker.ResetQuestList();

        ticketList.Clear();
        updateTicketList.Clear();
        isAnimating  = false;
        isAnimating2 = false;
    }

    /// <summary>
    /// Like OnQuestAdded, this sends the update to the tracker and the pop-up separately, each
    /// depending on its own busy flag.
    /// </summary>
    private void OnQuestUpdate(object s, EventArgs e)
    {
        QuestData      _data   = (QuestData)s;
        QuestHUDTicket _ticket;

        if (_data == null) { return; }

        //---------------- questTracker ----------------
        if (isAnimating || !UIManager.GAME_HUD.isActive) // if is busy
        {
            _ticket = new QuestHUDTicket(_data, UPDATE_TICKET_ID);
            ticketList.Add(_ticket);
            tempList.Add(UPDATE_TICKET_ID);
        }
        else
        {
            this.UpdateQuest(_data);
        }

        //---------------- questUpdateInfo ----------------
        if (isAnimating2 || !UIManager.GAME_HUD.isActive) // if is busy
        {
            _ticket = new QuestHUDTicket(_data, UPDATE_TICKET_ID);
            if (!updateTicketList.Contains(_ticket))
            {
                updateTicketList.Add(_ticket);
            }
        }
        else
        {
            this.UpdateQuest2(_data);
        }
    }

    /// <summary>
    /// Only the quest the tracker is showing gets redrawn; an update for any other quest just moves
    /// the queue on. For non-null data, UpdateQuestList raises the tracker callback synchronously.
    /// That callback clears isAnimating and replays the next ticket before this method returns.
    /// </summary>
    private void UpdateQuest(QuestData _data)
    {
        if (_data == questTracker.GetQuestData)
        {
            isAnimating = true;
            if (_data != null)
            {
                questTracker.UpdateQuestList(_data);
            }
            tempList.Add("UPDATE QUEST!");
        }
        else // done, check next quest
        {
            CheckNextTicket();
        }
    }

    /// <summary>
    /// The opposite test to UpdateQuest: the pop-up is shown only for a quest other than the one in
    /// the tracker. For the tracked quest, the pop-up queue just moves on.
    /// </summary>
    private void UpdateQuest2(QuestData _data)
    {
        if (_data != questTracker.GetQuestData)
        {
            questUpdateInfo.Call(_data);
            isAnimating2 = true;
        }
        else // done, check next quest
        {
            CheckNextTicket2();
        }
    }

    /// <summary>
    /// Completion goes only to the tracker and its queue; nothing is queued for the pop-up.
    /// </summary>
    private void OnQuestComplete(object s, EventArgs e)
    {
        QuestData      _data = (QuestData)s;
        QuestHUDTicket _ticket;

        if (isAnimating || !UIManager.GAME_HUD.isActive) // if is busy
        {
            _ticket = new QuestHUDTicket(_data, COMPLETE_TICKET_ID);
            ticketList.Add(_ticket);
            tempList.Add(COMPLETE_TICKET_ID);
        }
        else
        {
            this.QuestComplete(_data);
        }
    }

    /// <summary>
    /// Acts only when the completed quest is the one on screen. If updateQuest is set, ClearFrame
    /// fades the rows and keeps the panel and its quest. Otherwise CompleteQuest slides the panel
    /// out after 1.5 s and resets it. In both cases the tracker callback later decides what comes
    /// next.
    /// </summary>
    private void QuestComplete(QuestData _data)
    {
        if (_data == questTracker.GetQuestData)
        {
            isAnimating = true;
            if (_data.updateQuest)
            {
                questTracker.ClearFrame();
                tempList.Add("COMPLETE QUEST, CLEAR!");
            }
            else
            {
                questTracker.CompleteQuest();
                tempList.Add("COMPLETE QUEST, REMOVE!");
            }
        }
        else
        {
            CheckNextTicket();
        }
    }

    /// <summary>
    /// While the tracker animates, the change is dropped, not queued. Both branches show the new
    /// target with Call, but only an empty tracker clears the HUD first, which discards pending
    /// tickets. isAnimating is not set here; Call raises its completion only when it slides in an
    /// inactive panel.
    /// </summary>
    private void OnTargetQuestChange(object s, EventArgs e)
    {
        //---------------- 1st version for change quest ----------------
        if (isAnimating) { return; } // if is busy

        QuestData _data;

        if (questTracker.GetQuestData == null)
        {
            this.ClearQuestHUD();
            _data = (QuestData)s;
            questTracker.Call(_data);
            tempList.Add("TARGET");
        }
        else
        {
            QuestData _data2;
            _data2 = (QuestData)s;
            questTracker.Call(_data2);
            tempList.Add("TARGET");
        }
     }

    /// <summary>
    /// Runs after each tracker animation. If a quest is still shown, it clears the busy flag and
    /// replays the next ticket. If the tracker was emptied by HideComplete, it shows the first
    /// received quest whose GetQuestActive is true. With no received quests it clears the HUD. If
    /// received quests exist but none is active, neither path runs and isAnimating keeps its value.
    /// </summary>
    private void OnListUpdateComplete(object s, EventArgs e)
    {
        if (questTracker.GetQuestData != null) // has quest
        {
            isAnimating = false;
            CheckNextTicket();
        }
        else // find quest
        {
            List<QuestData> _list = QuestDataManager.GET_RECEIVED_QUEST;

            if (_list.Count > 0) // has received quest
            {
                foreach (QuestData _data in _list)
                {
                    if (_data.GetQuestActive)
                    {
                        AddQuest(_data);
                        return;
                    }
                }
            }
            else // list is not existed
            {
                ClearQuestHUD();
            }
        }
    }
    /// <summary>
    /// The pop-up has finished, so its flag is cleared and its next queued ticket is replayed.
    /// </summary>
    private void OnQuestUpdateComplete(object s, EventArgs e)
    {
        isAnimating2 = false;
        CheckNextTicket2();
    }

    /// <summary>
    /// Pops the oldest tracker ticket and replays it through the method that would have run if the
    /// panel had been free. That method either starts an animation whose callback returns here, or
    /// calls straight back into this method, so the queue drains one ticket at a time. Example:
    /// with A tracked and the queue [UPDATE A, COMPLETE B], UpdateQuest(A) redraws and its
    /// synchronous callback comes back here. QuestComplete(B) then finds B not shown and recurses
    /// into the empty branch, which clears isAnimating.
    /// </summary>
    public void CheckNextTicket()
    {
        // The navigator arrow is shown only when more than one quest has been received.
        questTracker.GetQuestNavigatorIcon.SetActive(QuestDataManager.GET_RECEIVED_QUEST.Count > 1);

        if (ticketList.Count > 0)
        {
            QuestHUDTicket _ticket   = ticketList[0];
            string         _ticketID = _ticket.GetTicketType;
            QuestData      _data     = _ticket.GetQuestData;

            // Removed before dispatch because the handlers can call back into this method, and the
            // same ticket must not be replayed.
            ticketList.Remove(_ticket);

            switch (_ticketID)
            {
                case ADD_TICKET_ID:
                    this.AddQuest(_data);
                    break;

                case UPDATE_TICKET_ID:
                    this.UpdateQuest(_data);
                    break;

                case COMPLETE_TICKET_ID:
                    this.QuestComplete(_data);
                    break;
            }
        }
        else
        {
            ticketList.Clear();
            isAnimating = false;
        }
    }

    /// <summary>
    /// The same drain loop for the pop-up queue. A COMPLETE ticket found here goes to the tracker's
    /// QuestComplete, not to the pop-up.
    /// </summary>
    public void CheckNextTicket2()
    {
        questTracker.GetQuestNavigatorIcon.SetActive(QuestDataManager.GET_RECEIVED_QUEST.Count > 1);

        if (updateTicketList.Count > 0)
        {
            QuestHUDTicket _ticket = updateTicketList[0];
            string _ticketID = _ticket.GetTicketType;
            QuestData _data = _ticket.GetQuestData;

            updateTicketList.Remove(_ticket);

            switch (_ticketID)
            {
                case ADD_TICKET_ID:
                    this.AddQuest2(_data);
                    break;

                case UPDATE_TICKET_ID:
                    this.UpdateQuest2(_data);
                    break;

                case COMPLETE_TICKET_ID:
                    this.QuestComplete(_data);
                    break;
            }
        }
        else
        {
            updateTicketList.Clear();
            isAnimating2 = false;
        }
    }

    /// <summary>
    /// Redraws the tracker, then rebuilds the HUD from the saved target quest.
    /// </summary>
    private void OnQuestFail(object s, EventArgs e)
    {
        questTracker.Refresh();
        this.ReloadQuestHUD();
    }

    /// <summary>
    /// Drops all pending tickets and both busy flags, then shows GET_SAVED_TARGET_QUEST; if none is
    /// saved, it hides the tracker. Call slides in and fires its completion only when the tracker
    /// was inactive; otherwise it only redraws.
    /// </summary>
    public void ReloadQuestHUD()
    {
        isAnimating  = false;
        isAnimating2 = false;
        ticketList.Clear();
        updateTicketList.Clear();

        QuestData _data = QuestDataManager.GET_SAVED_TARGET_QUEST;
        if (_data != null)
        {
            questTracker.Call(_data);
        }
        else
        {
            this.ClearQuestHUD();
        }
    }

    private void OnTrustPointChange(object s, EventArgs e)
    {
        questTracker.Refresh();
    }

    public void OnLanguageChange()
    {
        questTracker.Refresh();
    }
}

/// <summary>
/// A panel with the same show, continue, complete and clear tween flow as QuestTracker. Unlike
/// QuestTracker, its Refresh always uses the target icon, counts a blocked quest as one line, and
/// has no navigator arrow.
/// </summary>
public class QuestHUDList : MonoBehaviour
{
    private const string TARGET_QUEST_ICON = "UI_HUD_TARGET_QUEST_ICON";
    private const string SIDE_QUEST_ICON   = "UI_HUD_SIDE_QUEST_ICON";
    private const string UNABLE_ICON       = "UI_HUD_UNABLE_ICON";

    private const float  HEADER_SIZE    = 10;
    private const float  ROW_SIZE       = 12;
    private const float  ROW_OFFSET     = 2;     // non-multiline 12 but multiline inc 14
    private const float  BG_DEFAULT_X   = 80;
    private const float  BG_OFFSET      = 20;    // text padding is 10, 80 + 10*2 = 100
    private const float  TITLE_OFFSET   = 17;
    private const float  DEFAULT_POS_X  = 0;
    private const float  HIDE_POS_X     = 80;
    /// <summary>
    /// X position where ClearFrame places the glow before showing it.
    /// </summary>
    private const float  GLOW_START_X   = 120;


    [SerializeField]
    private TMPro.TextMeshProUGUI titleTxt;
    [SerializeField]
    private tk2dSprite         questIcon;
    [SerializeField]
    private List<QuestRequirementList> requirementList;
    [SerializeField]
    private tk2dSlicedSprite   titleFrame;
    [SerializeField]
    private tk2dSlicedSprite   contentFrame;
    [SerializeField]
    private tk2dSlicedSprite   completeGlowFX;
    [SerializeField]
    private tk2dSlicedSprite   questHUDFX;
    [SerializeField]
    private tk2dUIMask         maskSprite;
    [SerializeField]
    private GameObject         questUnableInfo;
    /// <summary>
    /// Set once Call starts the slide-in. ResetQuestList clears it, so the next Call slides the
    /// panel in again from x = 160.
    /// </summary>
    [HideInInspector]
    public bool                isActive;

    // Sprite list
    private List<tk2dBaseSprite>       tk2dSpriteList;
    private List<TMPro.TextMeshProUGUI> textList;
    /// <summary>
    /// The quest currently drawn; null after ResetQuestList. Refresh here reads it without a null
    /// check.
    /// </summary>
    private QuestData          questData;
    /// <summary>
    /// The widest of the title and row texts from the last Refresh; ResizeFrame builds the frame
    /// width from it.
    /// </summary>
    private float              maxWidth;

    // Text Color
    [SerializeField]
    private Color              titleTextDefaultColor;
    [SerializeField]
    private Color              titleFrameDefaultColor;
    [SerializeField]
    private Color              titleFrameUnableColor;

    private readonly Vector3   MASK_DEFAULT_POS = new Vector3(-70, 0f, -10f);
    /// <summary>
    /// ResizeFrame recomputes this as the mask x plus 30.
    /// </summary>
    private        float       GLOW_DEST_X      = -70;


    /// <summary>
    /// A single callback raised when an animation or redraw ends. It is a plain delegate field, so
    /// assigning to it replaces any earlier handler.
    /// </summary>
    public EventHandler        OnListUpdateComplete;

    
    private void Awake()
    {
        
        InitComponent();
        isActive = false;
    }

    /// <summary>
    /// Caches child sprites (except questIcon) and child texts. GetComponentsInChildren without
    /// arguments skips inactive children, so anything inactive at this point is not cached.
    /// </summary>
    private void InitComponent()
    {
        //---------------- Init the sprite list ----------------
        tk2dSpriteList    = new List<tk2dBaseSprite>();
        tk2dBaseSprite[] _arr_tk2D = this.GetComponentsInChildren<tk2dBaseSprite>();
        for (int i = 0; i < _arr_tk2D.Length; i++)
        {
            tk2dSpriteList.Add(_arr_tk2D[i]);
        }
        tk2dSpriteList.Remove(questIcon);

        //---------------- Init the text list ----------------
        textList          = new List<TMPro.TextMeshProUGUI>();
        TMPro.TextMeshProUGUI[] _arr_text = this.GetComponentsInChildren<TMPro.TextMeshProUGUI>();
        for (int i = 0; i < _arr_text.Length; i++)
        {
            textList.Add(_arr_text[i]);
        }
    }

    /// <summary>
    /// Always activates the panel and redraws it. Only the first call after a reset moves it to x =
    /// 160 and tweens it to DEFAULT_POS_X over 0.3 s. A second tween runs from 0.3 s to 0.5 s and
    /// then raises OnListUpdateComplete. Later calls on an active panel raise nothing.
    /// </summary>
    public void Call(QuestData _questData)
    {
        this.gameObject.SetActive(true);

        questData = _questData; 

        if (!isActive.Equals(true)) // initialize
        {
            Vector3 _pos = this.transform.localPosition;
            _pos.x = 160;
            this.transform.localPosition = _pos;

            // Position to go
            LeanTween.cancel(this.gameObject);
            LeanTween.moveLocalX(this.gameObject, DEFAULT_POS_X, 0.3f);
            LeanTween.value(1, 0.5f, 0.2f).setDelay(0.3f).setOnComplete(
            () =>
            {
                if (OnListUpdateComplete != null)
                {
                    OnListUpdateComplete(this, EventArgs.Empty);
                }
            });

            isActive = true;
        }

        this.Refresh();
    }

    /// <summary>
    /// Swaps in the new quest and redraws. It then cancels running tweens and fades the requirement
    /// rows from 0 to 1 over 0.15 s before raising the callback.
    /// </summary>
    public void ContinueQuest(QuestData _questData)
    {
        questData = _questData;
        this.Refresh();

        // Full bright animation
        LeanTween.cancel(this.gameObject);
        LeanTween.value(0, 1, 0.15f).setOnUpdate((float _a) =>
        {
            this.SetRequirementAlpha(_a);
        }).setOnComplete(
        () =>
        {
            if (OnListUpdateComplete != null)
            {
                OnListUpdateComplete(this, EventArgs.Empty);
            }
        });
    }

    /// <summary>
    /// Redraws the current questData and raises the callback at once, with no tween, so a listener
    /// runs before this method returns.
    /// </summary>
    public void UpdateQuestList(QuestData _questData)
    {
        this.Refresh();

        if (OnListUpdateComplete != null)
        {
            OnListUpdateComplete(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Redraws, waits 1.5 s, then slides to HIDE_POS_X in 0.15 s. HideComplete then resets the
    /// panel before raising the callback, so listeners see GetQuestData as null.
    /// </summary>
    public void CompleteQuest()
    {
        LeanTween.cancel(this.gameObject);

        this.Refresh();

        LeanTween.moveLocalX(this.gameObject, HIDE_POS_X, 0.15f).setDelay(1.5f).setOnComplete(this.HideComplete);
    }

    /// <summary>
    /// Puts the glow at GLOW_START_X and redraws. After 2 s the rows fade from 1 to 0 over 0.3 s,
    /// and then the callback fires with the quest still set.
    /// </summary>
    public void ClearFrame()
    {
        LeanTween.cancel(this.gameObject);

        // before play animation, active it.
        Vector3 _pos     = completeGlowFX.transform.localPosition;
        completeGlowFX.gameObject.SetActive(true);
        _pos.x           = GLOW_START_X;
        completeGlowFX.transform.localPosition = _pos;

        this.Refresh();


        // This just for HUD change quest and update quest
        LeanTween.value(1, 0, 0.3f).setDelay(2).setOnUpdate((float _a) =>
        {
            this.SetRequirementAlpha(_a);
        }).setOnComplete(
        () =>
        {
            if (OnListUpdateComplete != null)
            {
                OnListUpdateComplete(this, EventArgs.Empty);
            }
        });
    }

    /// <summary>
    /// Sets alpha on each cached sprite except questIcon, building the cache first if Awake has not
    /// done so yet.
    /// </summary>
    private void SetSpriteAlpha(float _a)
    {
        if (tk2dSpriteList == null)
        {
            this.InitComponent();
        }

        for (int i = 0; i < tk2dSpriteList.Count; i++)
        {
            Color _col   = tk2dSpriteList[i].color;
            _col.a = _a;
            tk2dSpriteList[i].color = _col;
        }
    }

    private void SetRequirementAlpha(float _a)
    {
        for (int i = 0; i < requirementList.Count; i++)
        {
            requirementList[i].SetAlpha(_a);
        }
    }

    private void HideComplete()
    {
        this.ResetQuestList();

        if (OnListUpdateComplete != null)
        {
            OnListUpdateComplete(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Rebuilds the title, icon and rows from questData, then sizes the frame. Rows are filled in
    /// slot order, and each Set receives the number of lines used so far. textline2 then adds that
    /// row's own line count. Slots beyond the requirement count are hidden, and requirements beyond
    /// the slot count are not drawn.
    /// </summary>
    private void Refresh()
    {
        List<QuestRequirementChecker> _requirementData = questData.UpdateQuestRequirement();
        titleTxt.text           = questData.GetQuestName;

        int _textline = 0;
        int _num      = 0;
        maxWidth    = titleTxt.preferredWidth;


        if (questData.questBlocked)
        {
            questUnableInfo.SetActive(true);
            titleTxt.color     = StaticParameter.RED_TEXT_COLOR;
            titleFrame.color   = titleFrameUnableColor;

            // A blocked quest hides every row but still counts as one line of frame height.
            _textline = 1;
            questIcon.SetSprite(UNABLE_ICON);

            for (int i = 0; i < requirementList.Count; i++)
            {
                requirementList[i].gameObject.SetActive(false);
            }
        }
        else // not blocked quest
        {
            questUnableInfo.SetActive(false);
            titleFrame.color   = titleFrameDefaultColor;
            titleTxt.color     = titleTextDefaultColor;
            questIcon.SetSprite(TARGET_QUEST_ICON);

            for (int i = 0; i < requirementList.Count; i++)
            {
                if (_num < _requirementData.Count)
                {
                    requirementList[i].gameObject.SetActive(true);
                    requirementList[i].Set(_requirementData[_num].complete, _requirementData[_num].requirementText, _textline);

                    if (requirementList[i].textWidth > maxWidth)
                    {
                        maxWidth = requirementList[i].textWidth;
                    }
                        
                    _textline = _textline + requirementList[i].textline2;
                    _num++;
                }
                else
                {
                    requirementList[i].gameObject.SetActive(false);
                }
            }
        }
        
        ResizeFrame(_textline);
        
    }

    /// <summary>
    /// Width is maxWidth + BG_OFFSET and height is ROW_SIZE × lines + ROW_OFFSET + TITLE_OFFSET.
    /// For example, 2 lines with maxWidth 80 give 100 × 43. The mask copies that height and the
    /// glow is 15 shorter (28), and the glow is always left inactive. The mask x is BG_DEFAULT_X −
    /// width, so wider frames push it further left: 80 − 100 = −20.
    /// </summary>
    private void ResizeFrame(int textline)
    {
        // Resize the each sprite
        Vector2 _dimension = contentFrame.dimensions;
        _dimension.x = maxWidth + BG_OFFSET;
        _dimension.y = ROW_SIZE * textline + ROW_OFFSET + TITLE_OFFSET;
        contentFrame.dimensions = _dimension;
        questHUDFX.dimensions   = _dimension;
        contentFrame.ForceBuild();
        questHUDFX.ForceBuild();

        // Resize the mask
        Vector2 _maskSize   = maskSprite.size;
        _maskSize.y = _dimension.y;
        maskSprite.size = _maskSize;
        maskSprite.Build();

        // Resize the glow
        Vector2 _glowSize = completeGlowFX.dimensions;
        _glowSize.y = _dimension.y - 15;
        completeGlowFX.dimensions = _glowSize;
        completeGlowFX.ForceBuild();
        completeGlowFX.gameObject.SetActive(false);

        // Resize the position of UI
        Vector3 _pos      = maskSprite.transform.localPosition;
        _pos.x = BG_DEFAULT_X - _dimension.x;
        maskSprite.transform.localPosition = _pos;

        GLOW_DEST_X  = _pos.x + 30;
    }

    /// <summary>
    /// Clearing isActive makes the next Call slide the panel in again. Deactivating the GameObject
    /// hides the whole panel.
    /// </summary>
    public void ResetQuestList()
    {
        questData = null;
        isActive  = false;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Header plus current frame height; a two-line frame gives 10 + 43 = 53.
    /// </summary>
    public float height
    {
        get { return HEADER_SIZE + contentFrame.dimensions.y; }
    }

    public QuestData GetQuestData { get { return questData; } }
}

/// <summary>
/// A queued HUD event: a quest plus the type string that CheckNextTicket and CheckNextTicket2
/// switch on. ForceTicketType changes the type after creation.
/// </summary>
public class QuestHUDTicket
{
    QuestData questData;
    string    ticketType;

    public QuestHUDTicket(QuestData _questData, string _ticketType)
    {
        questData  = _questData;
        ticketType = _ticketType;
    }

    public void ForceTicketType(string _ticketType)
    {
        ticketType = _ticketType;
    }

    public QuestData GetQuestData { get { return questData; } }
    public string    GetTicketType { get { return ticketType; } }
}
/// <summary>
/// The panel QuestHUD uses for the tracked quest. It follows QuestHUDList's tween flow, with these
/// differences: Refresh returns early on a null quest, picks the icon by quest type, and shows an
/// unavailable text for blocked quests. Each redraw resets row alpha and moves questNavigatorIcon.
/// Every tween is bound to the gameObject, so LeanTween.cancel on it also stops pending callbacks.
/// </summary>
public class QuestTracker : MonoBehaviour
{
    private const string  MAIN_QUEST_ICON = "UI_HUD_TARGET_QUEST_ICON";
    private const string  SIDE_QUEST_ICON = "UI_HUD_SIDE_QUEST_ICON";
    private const string  UNABLE_ICON     = "UI_HUD_TARGET_QUEST_UNAVAILABLE_ICON";

    private const float   HEADER_SIZE     = 10;
    private const float   ROW_SIZE        = 12;
    private const float   ROW_OFFSET      = 2;     // non-multiline 12 but multiline inc 14
    private const float   BG_DEFAULT_X    = 80;
    private const float   BG_OFFSET       = 20; // text padding is 10, 80 + 10*2 = 100
    private const float   TITLE_OFFSET    = 17;
    private const float   DEFAULT_POS_X   = 0;
    private const float   HIDE_POS_X      = 80;
    /// <summary>
    /// Reference x for the navigator arrow; the arrow's x is this minus the title's preferred
    /// width.
    /// </summary>
    private const float   NAVIGATOR_OFFSET = 50;
    private const float   GLOW_START_X    = 120;

    [SerializeField]
    private TMPro.TextMeshProUGUI titleTxt;
    [SerializeField]
    private TMPro.TextMeshProUGUI questUnavailableTxt;
    [SerializeField]
    private tk2dSprite         questIcon;
    [SerializeField]
    private List<QuestRequirementList> requirementList;
    [SerializeField]
    private tk2dSlicedSprite   titleFrame;
    [SerializeField]
    private tk2dSlicedSprite   contentFrame;
    [SerializeField]
    private tk2dSlicedSprite   completeGlowFX;
    [SerializeField]
    private tk2dSlicedSprite   questHUDFX;
    [SerializeField]
    private tk2dUIMask         maskSprite;
    [SerializeField]
    private GameObject         questUnableInfo;
    [SerializeField]
    private GameObject         questNavigatorIcon;
    /// <summary>
    /// Set once Call starts the slide-in and cleared by ResetQuestList; QuestHUD's empty-tracker
    /// checks use GetQuestData instead.
    /// </summary>
    [HideInInspector]
    public bool                isActive;

    // Sprite list
    private List<tk2dBaseSprite>       tk2dSpriteList;
    private List<TMPro.TextMeshProUGUI> textList;
    private QuestData          questData;
    private float              maxWidth;

    // Text Color
    [SerializeField]
    private Color              titleTextDefaultColor;
    [SerializeField]
    private Color              titleFrameDefaultColor;
    [SerializeField]
    private Color              titleFrameUnableColor;

    private readonly Vector3   MASK_DEFAULT_POS = new Vector3(-70, 0f, -10f);
    private        float       GLOW_DEST_X      = -70;


    /// <summary>
    /// QuestHUD assigns its OnListUpdateComplete here in Awake. Assigning replaces any earlier
    /// handler.
    /// </summary>
    public EventHandler        OnListUpdateComplete;

    private void Awake()
    {

        InitComponent();
        isActive = false;
    }

    private void InitComponent()
    {
        //---------------- Init the sprite list ----------------
        tk2dSpriteList    = new List<tk2dBaseSprite>();
        tk2dBaseSprite[] _arr_tk2D = this.GetComponentsInChildren<tk2dBaseSprite>();
        for (int i = 0; i < _arr_tk2D.Length; i++)
        {
            tk2dSpriteList.Add(_arr_tk2D[i]);
        }
        tk2dSpriteList.Remove(questIcon);

        //---------------- Init the text list ----------------
        textList          = new List<TMPro.TextMeshProUGUI>();
        TMPro.TextMeshProUGUI[] _arr_text  = this.GetComponentsInChildren<TMPro.TextMeshProUGUI>();
        for (int i = 0; i < _arr_text.Length; i++)
        {
            textList.Add(_arr_text[i]);
        }
    }

    /// <summary>
    /// Example: after a reset, the panel appears at x 160, slides to 0 in 0.3 s, and the callback
    /// fires at 0.5 s. If it is already active, the new quest is only redrawn and no callback
    /// fires.
    /// </summary>
    public void Call(QuestData _questData)
    {
        this.gameObject.SetActive(true);

        questData = _questData;

        if (!isActive.Equals(true)) // initialize
        {
            Vector3 _pos = this.transform.localPosition;
            _pos.x = 160;
            this.transform.localPosition = _pos;

            // Position to go
            LeanTween.cancel(this.gameObject);
            LeanTween.moveLocalX(this.gameObject, DEFAULT_POS_X, 0.3f);
            // Bound to the gameObject, so a later LeanTween.cancel also drops this callback.
            LeanTween.value(this.gameObject, 1, 0.5f, 0.2f).setDelay(0.3f).setOnComplete(
            () =>
            {
                if (OnListUpdateComplete != null)
                {
                    OnListUpdateComplete(this, EventArgs.Empty);
                }
            });

            isActive = true;
        }

        this.Refresh();
    }

    /// <summary>
    /// Refresh leaves the rows fully opaque. The tween then restarts them at 0 and brings them back
    /// to 1 over 0.15 s before the callback fires.
    /// </summary>
    public void ContinueQuest(QuestData _questData)
    {
        questData = _questData;
        this.Refresh();

        // Full bright animation
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, 0, 1, 0.15f).setOnUpdate((float _a) =>
        {
            this.SetRequirementAlpha(_a);
        }).setOnComplete(
        () =>
        {
            if (OnListUpdateComplete != null)
            {
                OnListUpdateComplete(this, EventArgs.Empty);
            }
        });
    }

    /// <summary>
    /// Redraws and raises the callback immediately with no tween, so QuestHUD's handler clears
    /// isAnimating and replays the next ticket before this returns.
    /// </summary>
    public void UpdateQuestList(QuestData _questData)
    {
        this.Refresh();

        if (OnListUpdateComplete != null)
        {
            OnListUpdateComplete(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The slide-out starts after a 1.5 s delay. Its completion goes to HideComplete, which empties
    /// the panel and then notifies QuestHUD.
    /// </summary>
    public void CompleteQuest()
    {
        LeanTween.cancel(this.gameObject);

        this.Refresh();

        LeanTween.moveLocalX(this.gameObject, HIDE_POS_X, 0.15f).setDelay(1.5f).setOnComplete(this.HideComplete);
    }

    /// <summary>
    /// The glow is placed at GLOW_START_X before the redraw. After a 2 s delay the rows fade out
    /// over 0.3 s, and then Refresh runs again, setting their alpha back to 1, before the callback
    /// fires.
    /// </summary>
    public void ClearFrame()
    {
        // before play animation, active it.
        Vector3 _pos     = completeGlowFX.transform.localPosition;
        completeGlowFX.gameObject.SetActive(true);
        _pos.x           = GLOW_START_X;
        completeGlowFX.transform.localPosition = _pos;

        this.Refresh();

        LeanTween.cancel(this.gameObject);

        // This just for HUD change quest
        LeanTween.value(this.gameObject, 1, 0, 0.3f).setDelay(2).setOnUpdate((float _a) =>
        {
            this.SetRequirementAlpha(_a);
        }).setOnComplete(
        () =>
        {
            this.Refresh();

            if (OnListUpdateComplete != null)
            {
                OnListUpdateComplete(this, EventArgs.Empty);
            }
        });
    }

    private void SetSpriteAlpha(float _a)
    {
        if (tk2dSpriteList == null)
        {
            this.InitComponent();
        }

        for (int i = 0; i < tk2dSpriteList.Count; i++)
        {
            Color _col   = tk2dSpriteList[i].color;
            _col.a = _a;
            tk2dSpriteList[i].color = _col;
        }
    }

    private void SetRequirementAlpha(float _a)
    {
        for (int i = 0; i < requirementList.Count; i++)
        {
            requirementList[i].SetAlpha(_a);
        }
    }

    /// <summary>
    /// Resets before raising the callback, so QuestHUD sees an empty tracker and looks for another
    /// active received quest.
    /// </summary>
    private void HideComplete()
    {
        this.ResetQuestList();

        if (OnListUpdateComplete != null)
        {
            OnListUpdateComplete(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns early when no quest is set, leaving the last drawing on screen. NPC and MAIN quests
    /// get the main icon, BOARD and SIDE the side icon, and FORBID the unable icon; other types
    /// match no case.
    /// </summary>
    public void Refresh()
    {
        if (questData == null)
        {
            return;
        }
        // Refresh reqString
        List<QuestRequirementChecker> _requirementData = questData.UpdateQuestRequirement();
        titleTxt.text           = questData.GetQuestName;

        int  _textline = 0;
        int  _num      = 0;

        // Set quest Icon
        string _questType = "";
        switch (questData.GetQuestType)
        {
            case QuestEnum.QuestType.NPC:
            case QuestEnum.QuestType.MAIN:
                _questType = MAIN_QUEST_ICON;
                break;

            case QuestEnum.QuestType.BOARD:
            case QuestEnum.QuestType.SIDE:
                _questType = SIDE_QUEST_ICON;
                break;

            case QuestEnum.QuestType.FORBID:
                _questType = UNABLE_ICON;
                break;
        }

        questIcon.SetSprite(_questType);

        // Get the max width
        maxWidth    = titleTxt.preferredWidth;

        if (questData.questBlocked)
        {
            questUnableInfo.SetActive(true);
            titleTxt.color     = StaticParameter.RED_TEXT_COLOR;
            titleFrame.color   = titleFrameUnableColor;

            for (int i = 0; i < requirementList.Count; i++)
            {
                requirementList[i].gameObject.SetActive(false);
            }

            questUnavailableTxt.gameObject.SetActive(true);
            // A blocked quest uses a fixed width of 220, which makes the frame 240 wide. The line
            // count is the unavailable text's height divided by 8 and rounded, so a height of 20
            // gives Math.Round(2.5) = 2, because Math.Round rounds halves to even.
            maxWidth    = 220;
            _textline = (int)System.Math.Round(questUnavailableTxt.preferredHeight / 8);
        }
        else // not blocked quest
        {
            questUnableInfo.SetActive(false);
            titleFrame.color   = titleFrameDefaultColor;
            titleTxt.color     = titleTextDefaultColor;

            for (int i = 0; i < requirementList.Count; i++)
            {
                if (_num < _requirementData.Count)
                {
                    requirementList[i].gameObject.SetActive(true);
                    requirementList[i].Set(_requirementData[_num].complete, _requirementData[_num].requirementText, _textline);

                    if (requirementList[i].textWidth > maxWidth)
                    {
                        maxWidth = requirementList[i].textWidth;
                    }
                        
                    _textline = _textline + requirementList[i].textline2;
                    _num++;
                }
                else
                {
                    requirementList[i].gameObject.SetActive(false);
                }
            }

            questUnavailableTxt.gameObject.SetActive(false);
        }
        // After every redraw the rows are fully opaque, including when this runs during or after a
        // fade.
        this.SetRequirementAlpha(1);
        ResizeFrame(_textline);
        
    }

    /// <summary>
    /// The same sizing as QuestHUDList, plus the navigator arrow. The arrow's x is NAVIGATOR_OFFSET
    /// minus the title's preferred width, so a 30-wide title puts it at 20 and a 70-wide title at
    /// −20.
    /// </summary>
    private void ResizeFrame(int textline)
    {
        // Resize the each sprite
        Vector2 _dimension = contentFrame.dimensions;
        _dimension.x = maxWidth + BG_OFFSET;
        _dimension.y = ROW_SIZE * textline + ROW_OFFSET + TITLE_OFFSET;
        contentFrame.dimensions = _dimension;
        questHUDFX.dimensions   = _dimension;
        contentFrame.ForceBuild();
        questHUDFX.ForceBuild();

        // Resize the mask
        Vector2 _maskSize   = maskSprite.size;
        _maskSize.y = _dimension.y;
        maskSprite.size = _maskSize;
        maskSprite.Build();

        // Resize the glow
        Vector2 _glowSize = completeGlowFX.dimensions;
        _glowSize.y = _dimension.y - 15;
        completeGlowFX.dimensions = _glowSize;
        completeGlowFX.ForceBuild();
        completeGlowFX.gameObject.SetActive(false);

        // Resize the position of UI
        Vector3 _pos      = maskSprite.transform.localPosition;
        _pos.x = BG_DEFAULT_X - _dimension.x;
        maskSprite.transform.localPosition = _pos;

        // Resize arrow
        float _space = NAVIGATOR_OFFSET - titleTxt.preferredWidth;
        Vector3 _pos_navi = questNavigatorIcon.transform.localPosition;
        _pos_navi.x = _space;

        GLOW_DEST_X  = _pos.x + 30;

        questNavigatorIcon.transform.localPosition = _pos_navi;
    }

    /// <summary>
    /// Clearing questData makes QuestHUD treat the tracker as empty. Clearing isActive makes the
    /// next Call slide in again.
    /// </summary>
    public void ResetQuestList()
    {
        questData = null;
        isActive  = false;
        this.gameObject.SetActive(false);
    }

    public float height
    {
        get { return HEADER_SIZE + contentFrame.dimensions.y; }
    }

    /// <summary>
    /// QuestHUD shows this arrow only when more than one quest has been received.
    /// </summary>
    public GameObject GetQuestNavigatorIcon { get { return questNavigatorIcon; } }

    public QuestData GetQuestData { get { return questData; } }
}

/// <summary>
/// Scrolls the first three regen sprites right by 0.5 every frame and wraps any that reach x ≥ 54
/// back to (−54, 0, −1), which gives a looping band. The step is per frame, not per second, so the
/// speed follows the frame rate.
/// </summary>
public class RegenBarParallax : MonoBehaviour
{
    [SerializeField]
    private List<GameObject>   regenSpriteList;
    [SerializeField]
    private GameObject         rightMaskingBar;
    private readonly Vector3   moveVector       = new Vector3(0.5f, 0, 0);

    private readonly Vector3   minimalPosition  = new Vector3(-54, 0f, -1); // right side
    
    private float              barMovementSpeed;
    
    private bool               isActive;

    private void Update()
    {
        // regenSpriteList needs at least three entries. Starting from −54, a sprite takes 216
        // frames to reach 54 and wrap.
        for (int i = 0; i < 3; ++i)
        {
            regenSpriteList[i].transform.localPosition += moveVector;
            if (regenSpriteList[i].transform.localPosition.x >= 54)
            {
                regenSpriteList[i].transform.localPosition = minimalPosition;
            }
        }
    }

    /// <summary>
    /// isActive follows the GameObject's active state, and Update runs only while the GameObject is
    /// active.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        isActive = true;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        isActive = false;
    }
}
