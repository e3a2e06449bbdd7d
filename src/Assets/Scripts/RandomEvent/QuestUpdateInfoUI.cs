/*
 * Shows a small on-screen notice each time a quest objective advances, for kill, collect, talk and
 * event objectives. Each Call overload wraps its requirement and subject in a new notification
 * object. When the panel is idle, that notification's text is filled and Set starts the animation;
 * otherwise the notification joins a queue. An outside caller must invoke QuestUpdateInfoUIUpdate
 * every frame, which steps a fade-in, a two-second hold and a fade-out in unscaled time. When the
 * fade-out ends, Remove takes the oldest queued notification and restarts the cycle, or hides the
 * panel once the queue is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuestUpdateInfoUI : MonoBehaviour
{
    /// <summary>
    /// Off-screen start position. The first fade-in frame replaces only y, so x stays 0 and z stays
    /// 10.
    /// </summary>
    private readonly Vector3 START_POSITION = new Vector3(0f, -1500f, 10f);
    private const int COMPONENT_COUNT = 2;

    /// <summary>
    /// Defaults to NONE, which the update switch ignores, until Set starts FADE_IN.
    /// </summary>
    private QuestUpdateInfoUI.QuestUpdateInfoState animationState;

    [SerializeField]
    private TextMeshProUGUI questNameTxt;
    [SerializeField]
    private TextMeshProUGUI questInfoTxt;

    /// <summary>
    /// Seconds spent in the current state. It is accumulated from Time.unscaledDeltaTime, so
    /// notices still animate while the time scale is zero.
    /// </summary>
    private float timeElapsed;
    private float stateLength;
    private Vector3 modifyPosition;

    /// <summary>
    /// First-in, first-out list of notifications waiting for the current one to finish; Remove
    /// consumes index 0.
    /// </summary>
    private List<QuestNotificationData> questNotificationQueueList = new List<QuestNotificationData>();

    /// <summary>
    /// True from Set until Remove finds the queue empty. It gates the per-frame update, and it
    /// decides whether Call shows a notice at once or queues it.
    /// </summary>
    private bool isActive;

    private QuestNotificationData currentQuestNotification;

    private TextMeshProUGUI[] textMeshComponentAr;
    private tk2dBaseSprite[] tk2dBaseSpriteComponentAr;

    private void Awake()
    {
        textMeshComponentAr = GetComponentsInChildren<TextMeshProUGUI>(true);
        tk2dBaseSpriteComponentAr = GetComponentsInChildren<tk2dBaseSprite>(true);
        stateLength = 0.2f;
    }

    /// <summary>
    /// Per-frame driver, called from outside rather than by Unity; it does nothing while the panel
    /// is inactive.
    /// </summary>
    public void QuestUpdateInfoUIUpdate()
    {
        if (!isActive)
        {
            return;
        }

        float _a = 0f;

        float _top = 0f;

        // The sample time is read before this frame's delta is added, and it is clamped to
        // stateLength, so the ramp uses the previous frame's elapsed time and never passes its
        // end.
        float _time = Mathf.Min(timeElapsed, stateLength);
        timeElapsed += Time.unscaledDeltaTime;

        switch (animationState)
        {
            case QuestUpdateInfoUI.QuestUpdateInfoState.FADE_IN:
                // Fade-in: alpha ramps from 0 to 1 while y moves from -50 toward -40 over
                // stateLength, which Set makes 0.15 s.
                _a = (float)Tweening.Linear(_time, 0d, 1d, stateLength);
                _top = (float)Tweening.Linear(_time, -50d, 10d, stateLength);
                // At the end of the fade-in the exact final values are written (alpha 1, y -40),
                // and the hold state begins with the timer reset.
                if (timeElapsed >= stateLength)
                {
                    animationState = QuestUpdateInfoUI.QuestUpdateInfoState.DELAY;
                    timeElapsed = 0f;
                    _a = 1f;
                    _top = -40f;
                }
                SetComponentAlpha(_a);
                modifyPosition.y = _top;
                transform.localPosition = modifyPosition;
                break;

            case QuestUpdateInfoUI.QuestUpdateInfoState.DELAY:
                // Holds for 2 s of unscaled time, then Remove2 switches to the fade-out.
                if(timeElapsed >= 2f)
                {
                    Remove2();
                }
                break;

            case QuestUpdateInfoUI.QuestUpdateInfoState.FADE_OUT:
                // Fade-out: alpha goes from 1 to 0 while y moves from -40 toward -30.
                _a = (float)Tweening.Linear(_time, 1d, -1d, stateLength);
                _top = (float)Tweening.Linear(_time, -40d, 10d, stateLength);

                // Remove runs before the final values are applied. If Remove started the next
                // notice, this frame leaves it at alpha 0, and the next frame's fade-in overwrites
                // the y of -30.
                if (timeElapsed >= stateLength)
                {
                    Remove();
                    _a = 0f;
                    _top = -30f;
                }

                SetComponentAlpha(_a);
                modifyPosition.y = _top;
                transform.localPosition = modifyPosition;
                break;
        }
    }

    /// <summary>
    /// Restarts the animation from the off-screen start with a 0.15 s state length. Only Set makes
    /// the panel active, so the 0.2 s from Awake is always replaced before any update runs.
    /// </summary>
    private void Set()
    {
        gameObject.SetActive(true);
        transform.localPosition = START_POSITION;
        modifyPosition = START_POSITION;
        SetComponentAlpha(0f);
        timeElapsed = 0f;
        stateLength = 0.15f;
        animationState = QuestUpdateInfoUI.QuestUpdateInfoState.FADE_IN;
        isActive = true;
    }

    /// <summary>
    /// Each call creates a new notification object. An idle panel shows it immediately; a busy
    /// panel appends it to the queue.
    /// </summary>
    public void Call(QuestKillRequirement _questRequirement, MonsterEnum.MonsterID monster)
    {
        QuestKillNotification _questNotification = new QuestUpdateInfoUI.QuestKillNotification();
        _questNotification.questRequirement = _questRequirement;
        _questNotification.monsterKilled = monster;

        if (!isActive)
        {
            // The text is filled first; then Set resets the timer and starts the fade-in.
            SetQuestUpdateInfoUI(_questNotification, monster);
            Set();
        }
        else
        {
            if (currentQuestNotification != _questNotification)
            {
                if (!questNotificationQueueList.Contains(_questNotification))
                {
                    questNotificationQueueList.Add(_questNotification);
                }
            }
            else
            {
                SetQuestUpdateInfoUI(_questNotification, monster);
                timeElapsed += 0.1f;
            }
        }
    }

    public void Call(QuestCollectRequirement _questRequirement, ItemEnum.ItemID item)
    {
        QuestUpdateInfoUI.QuestCollectNotification _questNotification = new QuestUpdateInfoUI.QuestCollectNotification();
        _questNotification.questRequirement = _questRequirement;
        _questNotification.itemCollected = item;

        if (!isActive)
        {
            SetQuestUpdateInfoUI(_questNotification, item);
            Set();
        }
        else
        {
            if (currentQuestNotification != _questNotification)
            {
                if (!questNotificationQueueList.Contains(_questNotification))
                {
                    questNotificationQueueList.Add(_questNotification);
                }
            }
            else
            {
                SetQuestUpdateInfoUI(_questNotification, item);
                timeElapsed += 0.1f;
            }
        }
    }

    public void Call(QuestTalkRequirement _questRequirement, NPCEnum.NpcID npc)
    {
        QuestUpdateInfoUI.QuestTalkNotification _questNotification = new QuestUpdateInfoUI.QuestTalkNotification();
        _questNotification.questRequirement = _questRequirement;
        _questNotification.npcTalked = npc;

        if (!isActive)
        {
            SetQuestUpdateInfoUI(_questNotification, npc);
            Set();
        }
        else
        {
            if (currentQuestNotification != _questNotification)
            {
                if (!questNotificationQueueList.Contains(_questNotification))
                {
                    questNotificationQueueList.Add(_questNotification);
                }
            }
            else
            {
                SetQuestUpdateInfoUI(_questNotification, npc);
                timeElapsed += 0.1f;
            }
        }
    }

    public void Call(QuestEventRequirement _questRequirement, ChemistEventEnum.ChemistEventID eventID)
    {
        QuestUpdateInfoUI.QuestEventNotification _questNotification = new QuestUpdateInfoUI.QuestEventNotification();
        _questNotification.questRequirement = _questRequirement;
        _questNotification.eventTriggered = eventID;

        if (!isActive)
        {
            SetQuestUpdateInfoUI(_questNotification, eventID);
            Set();
        }
        else
        {
            if (currentQuestNotification != _questNotification)
            {
                if (!questNotificationQueueList.Contains(_questNotification))
                {
                    questNotificationQueueList.Add(_questNotification);
                }
            }
            else
            {
                SetQuestUpdateInfoUI(_questNotification, eventID);
                timeElapsed += 0.1f;
            }
        }
    }

    /// <summary>
    /// Builds the kill progress line from the requirement's counts for this monster. A count of -1
    /// from either getter leaves the text empty. For example, 3 of 5 gives "Kill &lt;monster
    /// name&gt; : 3 / 5", and 5 of 5 appends " (Complete)".
    /// </summary>
    private void SetQuestUpdateInfoUI(QuestKillNotification questNotification, MonsterEnum.MonsterID monster)
    {
        QuestKillRequirement _questRequirement = questNotification.questRequirement;

        string _tempTxt = "";

        int _targetCnt = _questRequirement.GetTargetMonsterKill(monster);

        int _killCnt = _questRequirement.GetCurrentMonsterKill(monster);

        if (_killCnt != -1 && _targetCnt != -1)
        {
            if (_killCnt < _targetCnt)
            {
                _tempTxt = "Kill " + monster + " : " + _killCnt + " / " + _targetCnt;
            }
            else
            {
                _tempTxt = "Kill " + monster + " : " + _killCnt + " / " + _targetCnt + " (Complete)";
            }
        }

        timeElapsed = 0f;

        questInfoTxt.text = _tempTxt;
        // Marks this notification as the one currently on screen.
        currentQuestNotification = questNotification;
    }

    /// <summary>
    /// Collect notices show, as is, the requirement text stored on the entry for the collected
    /// item.
    /// </summary>
    private void SetQuestUpdateInfoUI(QuestCollectNotification questNotification, ItemEnum.ItemID _itemID)
    {
        currentQuestNotification = questNotification;

        QuestCollectItems_List _requirement
            = questNotification.questRequirement.GetQuestRequirementByID(_itemID);

        questInfoTxt.text = _requirement.requirementText;

        timeElapsed = 0f;
    }

    /// <summary>
    /// Talk notices only get text once the NPC counts as talked to; otherwise the text is set to
    /// empty.
    /// </summary>
    private void SetQuestUpdateInfoUI(QuestTalkNotification questNotification, NPCEnum.NpcID npc)
    {
        currentQuestNotification = questNotification;

        QuestTalkRequirement _questRequirement = questNotification.questRequirement;

        string _tempTxt = "";

        if (_questRequirement.GetCurrentNPCTalk(npc))
        {
            _tempTxt = "Talked to " + npc + " (Complete)";
        }

        timeElapsed = 0f;

        questInfoTxt.text = _tempTxt;
    }

    /// <summary>
    /// Event notices follow the same rule as talk notices, showing the event ID's name.
    /// </summary>
    private void SetQuestUpdateInfoUI(QuestEventNotification questNotification, ChemistEventEnum.ChemistEventID eventID)
    {
        currentQuestNotification = questNotification;

        QuestEventRequirement _questRequirement = questNotification.questRequirement;

        string _tempTxt = "";

        if (_questRequirement.GetCurrentEventTriggered(eventID))
        {
            _tempTxt = "Event " + eventID.ToString() + " (Complete)";
        }

        timeElapsed = 0f;

        questInfoTxt.text = _tempTxt;
    }

    /// <summary>
    /// Called when a fade-out ends. It dispatches on the runtime type of the oldest queued
    /// notification to the matching text setter, drops that notification from the queue and
    /// restarts via Set. With an empty queue it clears isActive and deactivates the panel.
    /// </summary>
    private void Remove()
    {
        if (questNotificationQueueList.Count > 0)
        {
            if(questNotificationQueueList[0] is QuestUpdateInfoUI.QuestKillNotification)
            {
                QuestKillNotification _questNotification = (QuestKillNotification)questNotificationQueueList[0];

                SetQuestUpdateInfoUI(_questNotification, _questNotification.monsterKilled);
            }
            else if(questNotificationQueueList[0] is QuestUpdateInfoUI.QuestCollectNotification)
            {
                QuestCollectNotification _questNotification = (QuestCollectNotification)questNotificationQueueList[0];

                SetQuestUpdateInfoUI(_questNotification, _questNotification.itemCollected);
            }
            else if (questNotificationQueueList[0] is QuestUpdateInfoUI.QuestTalkNotification)
            {
                QuestTalkNotification _questNotification = (QuestTalkNotification)questNotificationQueueList[0];

                SetQuestUpdateInfoUI(_questNotification, _questNotification.npcTalked);
            }
            else if (questNotificationQueueList[0] is QuestUpdateInfoUI.QuestEventNotification)
            {
                QuestEventNotification _questNotification = (QuestEventNotification)questNotificationQueueList[0];

                SetQuestUpdateInfoUI(_questNotification, _questNotification.eventTriggered);
            }

            questNotificationQueueList.RemoveAt(0);
            Set();
        }
        else
        {
            isActive = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the fade-out from the panel's current position; the ramp then replaces only the y of
    /// that position.
    /// </summary>
    private void Remove2()
    {
        animationState = QuestUpdateInfoUI.QuestUpdateInfoState.FADE_OUT;
        timeElapsed = 0f;
        stateLength = 0.15f;
        modifyPosition = transform.localPosition;
    }

    /// <summary>
    /// Empty base type so that one queue can hold all four notification kinds; Remove tells them
    /// apart with type checks.
    /// </summary>
    private class QuestNotificationData
    {

    }

    private class QuestKillNotification : QuestNotificationData
    {
        public QuestKillRequirement questRequirement;
        public MonsterEnum.MonsterID monsterKilled;
    }

    private class QuestCollectNotification : QuestNotificationData
    {
        public QuestCollectRequirement questRequirement;
        public ItemEnum.ItemID itemCollected;
    }

    private class QuestTalkNotification : QuestNotificationData
    {
        public QuestTalkRequirement questRequirement;
        public NPCEnum.NpcID npcTalked;
    }

    private class QuestEventNotification : QuestNotificationData
    {
        public QuestEventRequirement questRequirement;
        public ChemistEventEnum.ChemistEventID eventTriggered;
    }

    /// <summary>
    /// NONE is the default before the first Set; the other states run in the order FADE_IN, DELAY,
    /// FADE_OUT.
    /// </summary>
    private enum QuestUpdateInfoState
    {
        NONE,
        FADE_IN,
        DELAY,
        FADE_OUT
    }

    private void SetComponentAlpha(float _a)
    {
    }
}
