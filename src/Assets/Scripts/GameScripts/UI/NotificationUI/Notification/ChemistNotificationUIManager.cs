/*
 * Pools notification objects of several kinds and sequences them so that one slides in at a time.
 * Each Call method takes a free instance of its kind, growing the pool when none is free, fills it
 * through Set with a depth equal to the number already listed, then either shows it at once or
 * passes it to SetQueue, and always appends it to notificationOnQueueList, the shared record of
 * every notification not yet removed. The notifications report back through two handlers:
 * OnNotificationShow, raised after a slide-in and blink, either shows the next parked one and
 * pushes earlier ones down or starts the finished one's hold and fade, and OnNotificationRemove
 * drops a faded one from the list. Nothing animates except when ChemistNotificationUIManagerUpdate
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChemistNotificationUIManager : MonoBehaviour
{
    #region PROPERTIES
    /// <summary>
    /// Vertical spacing between the position slots built in Awake.
    /// </summary>
    private const float GAP_BETWEEN_SLOT = 30f;

    /// <summary>
    /// Every pooled instance of every kind; this is the list the per-frame update walks.
    /// </summary>
    private List<ChemistNotificationUI> chemistNotifactionUIList;

    [SerializeField] private Transform notificationContainer;

    [SerializeField] private GetItemNotificationUI getItemNotificationUIPrefab;
    private List<GetItemNotificationUI> getItemNotificationUIList;

    [SerializeField] private GetQuestNotificationUI getQuestNotificationUIPrefab;
    private List<GetQuestNotificationUI> getQuestNotificationUIList;

    [SerializeField] private GetGoldNotificationUI getGoldNotificationUIPrefab;
    private List<GetGoldNotificationUI> getGoldNotificationUIList;

    [SerializeField] private QuestBoardFailNotificationUI questBoardFailUIPrefab;
    private List<QuestBoardFailNotificationUI> questBoardFailUIList;

    [SerializeField] private ReputationNotificationUI reputationNotificationPrefab;
    private List<ReputationNotificationUI> reputationNotificationList;

    [SerializeField] private JournalNotificationUI journalNotificationPrefab;
    private List<JournalNotificationUI> journalNotificationList;

    [SerializeField] private EtcNotificationUI etcNotificationPrefab;
    private List<EtcNotificationUI> etcNotificationList;


    //POSITION
    private List<Vector3> notificationPositionList;
    /// <summary>
    /// Flags for the position slots that GetAvailablePositionID has claimed.
    /// </summary>
    private List<bool> notificationAvailablePositionList;
    /// <summary>
    /// Notifications in arrival order; an entry leaves only through OnNotificationRemove, after its
    /// fade ends.
    /// </summary>
    private List<ChemistNotificationUI> notificationOnQueueList;
    #endregion

    #region CONSTRUCTOR
    private void Awake()
    {
        // Slot heights come out as 50 + 30 * i, so y = 50, 80, 110, 140 and 170.
        float tempY = 50;
        Vector3 tempPos = StaticParameter.VECTOR_ZERO;

        chemistNotifactionUIList = new List<ChemistNotificationUI>();
        notificationOnQueueList = new List<ChemistNotificationUI>();
        getItemNotificationUIList = new List<GetItemNotificationUI>();
        getQuestNotificationUIList = new List<GetQuestNotificationUI>();
        getGoldNotificationUIList = new List<GetGoldNotificationUI>();
        questBoardFailUIList = new List<QuestBoardFailNotificationUI>();
        reputationNotificationList = new List<ReputationNotificationUI>();
        journalNotificationList = new List<JournalNotificationUI>();
        etcNotificationList = new List<EtcNotificationUI>();

        notificationPositionList = new List<Vector3>();
        notificationAvailablePositionList = new List<bool>();
        // Pre-creates five instances per pass, parked off-screen and inactive, with handlers wired
        // so they report back to this manager.
        for (int i = 0; i < 5; i++)
        {
            GetItemNotificationUI te1 = Instantiate(getItemNotificationUIPrefab, notificationContainer);
            GetQuestNotificationUI te2 = Instantiate(getQuestNotificationUIPrefab, notificationContainer);
            GetGoldNotificationUI te3 = Instantiate(getGoldNotificationUIPrefab, notificationContainer);
            QuestBoardFailNotificationUI te4 = Instantiate(questBoardFailUIPrefab, notificationContainer);
            EtcNotificationUI te5 = Instantiate(etcNotificationPrefab, notificationContainer);

            te1.OnNotificationShow = OnNotificationShow;
            te1.OnNotificationRemove = OnNotificationRemove;

            te2.OnNotificationShow = OnNotificationShow;
            te2.OnNotificationRemove = OnNotificationRemove;

            te3.OnNotificationShow = OnNotificationShow;
            te3.OnNotificationRemove = OnNotificationRemove;

            te4.OnNotificationShow = OnNotificationShow;
            te4.OnNotificationRemove = OnNotificationRemove;

            te5.OnNotificationShow = OnNotificationShow;
            te5.OnNotificationRemove = OnNotificationRemove;

            te1.gameObject.SetActive(false);
            te2.gameObject.SetActive(false);
            te3.gameObject.SetActive(false);
            te4.gameObject.SetActive(false);
            te5.gameObject.SetActive(false);

            getItemNotificationUIList.Add(te1);
            getQuestNotificationUIList.Add(te2);
            getGoldNotificationUIList.Add(te3);
            questBoardFailUIList.Add(te4);

            chemistNotifactionUIList.Add((ChemistNotificationUI)te1);
            chemistNotifactionUIList.Add((ChemistNotificationUI)te2);
            chemistNotifactionUIList.Add((ChemistNotificationUI)te3);
            chemistNotifactionUIList.Add((ChemistNotificationUI)te4);

            te1.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
            te2.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
            te3.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
            te4.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
            te5.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;

            tempPos.y = tempY + (GAP_BETWEEN_SLOT * i);
            notificationPositionList.Add(tempPos);
            notificationAvailablePositionList.Add(false);
        }   
    }
    #endregion

    #region NOTIFICATION UPDATE
    /// <summary>
    /// A ChemistNotificationUI advances only when NotificationUIUpdate is called, so each pooled
    /// instance animates only as often as this runs.
    /// </summary>
    public void ChemistNotificationUIManagerUpdate()
    {
        for (int i = 0; i < chemistNotifactionUIList.Count; i++)
        {
            chemistNotifactionUIList[i].NotificationUIUpdate();
        }
    }
    #endregion

    #region CALL NOTIFACTION
    public void CallItemNotification(ItemData _data, bool isNew = false)
    {
        GetItemNotificationUI notif = GetInactiveItemNotificationUI;
        // Set runs first because it marks the instance in use, so the next lookup skips it, and
        // writes the z layer that Call keeps.
        notif.Set(_data, GetNotificationLayer, isNew);

        // With an empty list the notification shows at once; otherwise SetQueue decides between
        // showing now and parking.
        if (!NeedToQueue) notif.Call();
        else SetQueue(notif);

        // Appended only after SetQueue, so SetQueue's loop and its check of the last entry see
        // earlier notifications only.
        notificationOnQueueList.Add(notif);
    }

    public void CallQuestNotification(QuestData _questData)
    {
        GetQuestNotificationUI notif = GetInactiveQuestNotificationUI;
        // Same flow as CallItemNotification, with a quest instance.
        notif.Set(_questData, GetNotificationLayer);

        if (!NeedToQueue) notif.Call();
        else SetQueue(notif);

        notificationOnQueueList.Add(notif);
    }

    public void CallQuestBoardFailNotification(string _questName)
    {
        QuestBoardFailNotificationUI notif = GetInactiveQuestBoardFailUI;
        notif.Set(_questName, GetNotificationLayer);

        if (!NeedToQueue) notif.Call();
        else SetQueue(notif);

        notificationOnQueueList.Add(notif);
    }

    public void CallEtcNotification(NotificationEnum.NotificationID _notificationID)
    {
        EtcNotificationUI notif = GetInactiveEtcNotificationUI;
        notif.Set(_notificationID, GetNotificationLayer);

        if (!NeedToQueue) notif.Call();
        else SetQueue(notif);

        notificationOnQueueList.Add(notif);
    }

    public void CallGoldNotification(int _goldAmount)
    {
        GetGoldNotificationUI notif = GetInactiveGoldNotificationUI;
        // Gold's Set takes the layer first, then the amount and the new flag.
        notif.Set(GetNotificationLayer, _goldAmount, true);

        if (!NeedToQueue) notif.Call();
        else SetQueue(notif);

        notificationOnQueueList.Add(notif);

    }
    #endregion

    #region QUEUE
    /// <summary>
    /// Raised by a notification that has finished its slide and blink.
    /// </summary>
    private void OnNotificationShow(object sender, EventArgs e)
    {
        ChemistNotificationUI notifUI = (ChemistNotificationUI)sender;

        // With a parked notification waiting, entries are walked from oldest: each one before the
        // first parked entry, the sender included, is told to move down, the first parked one is
        // shown, and later entries are left alone. With none waiting, the sender goes straight to
        // its hold and fade.
        if (GotNextQueueWaiting)
        {
            for (int i = 0; i < notificationOnQueueList.Count; i++)
            {
                if (notificationOnQueueList[i].isQueueing)
                {
                    notificationOnQueueList[i].Call();
                    break;
                }
                else
                {
                    notificationOnQueueList[i].MoveForNextQueue();
                }
            }
        }
        else notifUI.Remove();
    }

    private void OnNotificationRemove(object sender, EventArgs e)
    {
        ChemistNotificationUI notifUI = (ChemistNotificationUI)sender;
        // Shrinking the list lowers the next layer value, and once it is empty new notifications
        // show immediately.
        notificationOnQueueList.Remove(notifUI);
    }

    /// <summary>
    /// Needs a non-empty list, which NeedToQueue ensures for every caller.
    /// </summary>
    private void SetQueue(ChemistNotificationUI _notifUI)
    {
        int queueNotifCount = notificationOnQueueList.Count;
        ChemistNotificationUI notif = notificationOnQueueList[queueNotifCount - 1];
        // Only the newest listed entry is checked. If it is already holding or fading and not
        // parked, every listed entry shifts down and the new one shows now; otherwise the new one
        // parks until an OnNotificationShow calls it. Example: B arrives while A is still
        // blinking, so B parks; when A finishes, A moves down and B is called.
        if (notif.CheckNotificationActiveState && !notif.isQueueing)
        {
            for(int i = 0; i < queueNotifCount; i++)
            {
                notificationOnQueueList[i].MoveForNextQueue();
            }
            _notifUI.Call();
        }
        else
        {
            _notifUI.SetToQueue();
        }
    }
    #endregion


    #region INSTANTIATE NOTIFICATION  
    /// <summary>
    /// Depth equals the count before the new one is added; with two listed, the new one gets z = 2.
    /// </summary>
    private int GetNotificationLayer { get { return notificationOnQueueList.Count; } }

    /// <summary>
    /// Returns the first item instance not in use, or instantiates one, wires its handlers and adds
    /// it to both lists so the update reaches it; isActive is left for the caller's Set to raise.
    /// </summary>
    private GetItemNotificationUI GetInactiveItemNotificationUI
    {
        get 
        {
            GetItemNotificationUI result = null;

            int totalNotif = getItemNotificationUIList.Count;
            for (int i = 0; i < totalNotif; i++)
            {
                if (!getItemNotificationUIList[i].isActive)
                {
                    result = getItemNotificationUIList[i];
                    break;
                }
            }

            if (result == null)
            {
                result = Instantiate(getItemNotificationUIPrefab, notificationContainer);
                result.OnNotificationShow = OnNotificationShow;
                result.OnNotificationRemove = OnNotificationRemove;

                getItemNotificationUIList.Add(result);
                chemistNotifactionUIList.Add((ChemistNotificationUI)result);
            }

            return result;
        }
    }

    /// <summary>
    /// Same lookup as the item getter, over the quest pool.
    /// </summary>
    private GetQuestNotificationUI GetInactiveQuestNotificationUI
    {
        get
        {
            GetQuestNotificationUI result = null;

            int totalNotif = getQuestNotificationUIList.Count;
            for (int i = 0; i < totalNotif; i++)
            {
                if (!getQuestNotificationUIList[i].isActive)
                {
                    result = getQuestNotificationUIList[i];
                    break;
                }
            }

            if (result == null)
            {
                result = Instantiate(getQuestNotificationUIPrefab, notificationContainer);
                result.OnNotificationShow = OnNotificationShow;
                result.OnNotificationRemove = OnNotificationRemove;

                getQuestNotificationUIList.Add(result);
                chemistNotifactionUIList.Add((ChemistNotificationUI)result);
            }

            return result;
        }
    }

    /// <summary>
    /// Same lookup over the gold pool.
    /// </summary>
    private GetGoldNotificationUI GetInactiveGoldNotificationUI
    {
        get
        {
            GetGoldNotificationUI result = null;

            int totalNotif = getGoldNotificationUIList.Count;
            for (int i = 0; i < totalNotif; i++)
            {
                if (!getGoldNotificationUIList[i].isActive)
                {
                    result = getGoldNotificationUIList[i];
                    break;
                }
            }

            if (result == null)
            {
                result = Instantiate(getGoldNotificationUIPrefab, notificationContainer);
                result.OnNotificationShow = OnNotificationShow;
                result.OnNotificationRemove = OnNotificationRemove;

                getGoldNotificationUIList.Add(result);
                chemistNotifactionUIList.Add((ChemistNotificationUI)result);
            }

            return result;
        }
    }

    /// <summary>
    /// Same lookup over the quest-board-fail pool.
    /// </summary>
    private QuestBoardFailNotificationUI GetInactiveQuestBoardFailUI
    {
        get
        {
            QuestBoardFailNotificationUI result = null;

            int totalNotif = questBoardFailUIList.Count;
            for (int i = 0; i < totalNotif; i++)
            {
                if (!questBoardFailUIList[i].isActive)
                {
                    result = questBoardFailUIList[i];
                    break;
                }
            }

            if (result == null)
            {
                result = Instantiate(questBoardFailUIPrefab, notificationContainer);
                result.OnNotificationShow = OnNotificationShow;
                result.OnNotificationRemove = OnNotificationRemove;

                questBoardFailUIList.Add(result);
                chemistNotifactionUIList.Add((ChemistNotificationUI)result);
            }

            return result;
        }
        
    }

    /// <summary>
    /// Same lookup over the etc pool.
    /// </summary>
    private EtcNotificationUI GetInactiveEtcNotificationUI
    {
        get
        {
            EtcNotificationUI result = null;

            int totalNotif = etcNotificationList.Count;
            for (int i = 0; i < totalNotif; i++)
            {
                if (!etcNotificationList[i].isActive)
                {
                    result = etcNotificationList[i];
                    break;
                }
            }

            if (result == null)
            {
                result = Instantiate(etcNotificationPrefab, notificationContainer);
                result.OnNotificationShow = OnNotificationShow;
                result.OnNotificationRemove = OnNotificationRemove;

                etcNotificationList.Add(result);
                chemistNotifactionUIList.Add((ChemistNotificationUI)result);
            }

            return result;
        }
    }
    #endregion

    #region POSITION CALCULATION
    /// <summary>
    /// Reading this claims the first free slot of the five and marks it taken; it returns -1 when
    /// all five are taken.
    /// </summary>
    private int GetAvailablePositionID
    {
        get 
        {
            int availableID = -1;
            for (int i = 0; i < 5; i++)
            {
                if (!notificationAvailablePositionList[i])
                {
                    availableID = i;
                    notificationAvailablePositionList[i] = true;
                    break;
                }
            }
            return availableID;
        }
    }
    #endregion

    /// <summary>
    /// True when any listed notification is parked waiting for a Call.
    /// </summary>
    public bool GotNextQueueWaiting
    {
        get
        {
            bool result = false;
            int totalNotif = notificationOnQueueList.Count;
            for (int i = 0; i < totalNotif; i++)
            {
                if(notificationOnQueueList[i].isQueueing == true)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Any listed notification, including one still fading, sends new arrivals through SetQueue.
    /// </summary>
    public bool NeedToQueue
    {
        get
        {
            int queueCount = notificationOnQueueList.Count;
            return queueCount > 0;
        }
    }
}
