/*
 * Counts kills of target monsters toward a requirement. CloneData builds paired TARGET and CURRENT
 * lists, one progress entry with count 0 for each target. UpdateQuest depends on that pairing
 * because it reads the progress entry without a null check. SetQuestTrackerEvent subscribes to
 * BattleManager.EventEnemySlain. Each slain target monster raises its progress count by one, up to
 * the target, then completion is rechecked and the owning quest is notified. The getters return
 * current and target counts, or -1 for monsters outside the target list.
 */
using System.Collections.Generic;

[System.Serializable]
public class QuestKillRequirement : QuestRequirement
{
    [UnityEngine.HideInInspector] public List<QuestKillMonsters_List> CURRENT_KILL_MONSTER;
    public List<QuestKillMonsters_List> TARGET_KILL_MONSTER;
    private List<MonsterEnum.MonsterID> QUEST_MONSTERS;

    /// <summary>
    /// Both lists start empty, so a new instance can be filled by CloneData or the inspector
    /// without null checks.
    /// </summary>
    public QuestKillRequirement()
    {
        this.CURRENT_KILL_MONSTER = new List<QuestKillMonsters_List>();
        this.TARGET_KILL_MONSTER = new List<QuestKillMonsters_List>();

        List<MonsterEnum.MonsterID> temp = new List<MonsterEnum.MonsterID>();
        temp.Add(MonsterEnum.MonsterID.BLACKPAW);
        temp.Add(MonsterEnum.MonsterID.RED_KOBLIN);

        QUEST_MONSTERS = temp;
    }

    /// <summary>
    /// Copies saved counts and item values into the existing progress entries by index.
    /// CURRENT_KILL_MONSTER must already hold at least as many entries as the saved list, in the
    /// same order. Item values are written key by key into each entry's items.
    /// </summary>
    public override void LOAD(QuestData quest)
    {
        base.LOAD(quest);
        QuestKillRequirement data = quest.GetQuestRequirement as QuestKillRequirement;
        for (int i = 0; i < data.CURRENT_KILL_MONSTER.Count; i++)
        {
            CURRENT_KILL_MONSTER[i].monster = data.CURRENT_KILL_MONSTER[i].monster;
            CURRENT_KILL_MONSTER[i].count = data.CURRENT_KILL_MONSTER[i].count;
            foreach(KeyValuePair<ItemIDData, int> item in data.CURRENT_KILL_MONSTER[i].items)
            {
                CURRENT_KILL_MONSTER[i].items[item.Key] = item.Value;
            }
        }
    }

    private void SpawnEnemyQuest()
    {
        for(int i=0; i< TARGET_KILL_MONSTER.Count; i++)
        {
            if (QUEST_MONSTERS.Contains(TARGET_KILL_MONSTER[i].GetMonster))
            {
                BattleController.Instance.enemyPoolingController.SpawnQuest(TARGET_KILL_MONSTER,
                    TARGET_KILL_MONSTER[i].GetMonster==MonsterEnum.MonsterID.BLACKPAW?GlobalEnum.FieldID.ENEMYLAIR: GlobalEnum.FieldID.CASTLECHARMLETTIA);
            }
        }
    }

    /// <summary>
    /// The count is capped at the target. Example: with a target of 3, a fourth kill leaves the
    /// count at 3. A target monster needs a progress entry, as CloneData creates. Monsters outside
    /// the target list only trigger the quest update.
    /// </summary>
    public override void UpdateQuest(MonsterEnum.MonsterID monster)
    {
        if (TARGET_KILL_MONSTER.Find(x => x.GetMonster == monster) != null)
        {
            if (CURRENT_KILL_MONSTER.Find(x => x.GetMonster == monster).count < TARGET_KILL_MONSTER.Find(x => x.GetMonster == monster).count)
            {
                CURRENT_KILL_MONSTER.Find(x => x.GetMonster == monster).count = CURRENT_KILL_MONSTER.Find(x => x.GetMonster == monster).count + 1;
            }
            CheckRequirementFulfilled(monster);
        }

        base.UpdateQuest();
    }

    /// <summary>
    /// Targets keep their counts, and each progress entry starts at 0 for the same monster. This
    /// keeps the two lists aligned by index, which LOAD relies on.
    /// </summary>
    public override void CloneData(QuestKillRequirement _target)
    {
        _target.questRequirementComplete = this.questRequirementComplete;
        _target.questRequirementType = this.questRequirementType;

        _target.CURRENT_KILL_MONSTER = new List<QuestKillMonsters_List>();
        _target.TARGET_KILL_MONSTER = new List<QuestKillMonsters_List>();

        foreach (QuestKillMonsters_List q in this.TARGET_KILL_MONSTER)
        {
            _target.TARGET_KILL_MONSTER.Add(new QuestKillMonsters_List(q.monster, q.count,q.items));
            _target.CURRENT_KILL_MONSTER.Add(new QuestKillMonsters_List(q.monster, 0,q.items));
        }
    }

    /// <summary>
    /// Matches on the raw monster field rather than the parsed GetMonster. Example: targets of
    /// BLACKPAW 2 and RED_KOBLIN 1 with progress of 2 and 0 stop at RED_KOBLIN and leave the
    /// requirement incomplete. Once RED_KOBLIN reaches 1, the requirement completes and the
    /// callback fires.
    /// </summary>
    private void CheckRequirementFulfilled(MonsterEnum.MonsterID monster)
    {
        if (questRequirementComplete) { return; }
        //check if fulfilled

        bool isFulfilled = true;

        foreach (QuestKillMonsters_List q in this.TARGET_KILL_MONSTER)
        {
            if (CURRENT_KILL_MONSTER.Find(x => x.monster == q.monster) != null)
            {
                if (CURRENT_KILL_MONSTER.Find(x => x.monster == q.monster).count < TARGET_KILL_MONSTER.Find(x => x.monster == q.monster).count)
                { isFulfilled = false; break; }
            }
            else
            { isFulfilled = false; break; }
        }

        this.questRequirementComplete = isFulfilled;

        if (this.questRequirementComplete)
        {
            if (OnRequirementComplete != null)
                OnRequirementComplete();
        }
    }

    public override void CheatFinishQuest()
    {
        this.questRequirementComplete = true;
        if (this.questRequirementComplete)
        {
            if (OnRequirementComplete != null)
                OnRequirementComplete();
        }
    }

    public override void SetQuestTrackerEvent()
    {
        BattleManager.EventEnemySlain += EventEnemySlain;
    }

    public override void RemoveQuestTrackerEvent()
    {
        BattleManager.EventEnemySlain -= EventEnemySlain;
    }
    
    /// <summary>
    /// Because of the break, a kill is counted only once even if the monster appears twice in the
    /// target list.
    /// </summary>
    private void EventEnemySlain(MonsterEnum.MonsterID monster)
    {
        if (TARGET_KILL_MONSTER != null && TARGET_KILL_MONSTER.Count>0)
        {
            for(int i=0; i<TARGET_KILL_MONSTER.Count; i++)
            {
                if (TARGET_KILL_MONSTER[i].GetMonster == monster)
                {
                    UpdateQuest(monster);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 when the monster is not a target, 0 when it is a target without a progress entry,
    /// and otherwise the progress count.
    /// </summary>
    public int GetCurrentMonsterKill(MonsterEnum.MonsterID monster)
    {
        if (TARGET_KILL_MONSTER.Find(x => x.GetMonster == monster) != null)
        {
            if (CURRENT_KILL_MONSTER.Find(x => x.GetMonster == monster) != null)
            {
               return CURRENT_KILL_MONSTER.Find(x => x.GetMonster == monster).count;
            }
            return 0;
        }
        return -1;
    }

    public int GetTargetMonsterKill(MonsterEnum.MonsterID monster)
    {
        if (TARGET_KILL_MONSTER.Find(x => x.GetMonster == monster) != null)
        {
            return TARGET_KILL_MONSTER.Find(x => x.GetMonster == monster).count;
        }
        return -1;
    }
}
