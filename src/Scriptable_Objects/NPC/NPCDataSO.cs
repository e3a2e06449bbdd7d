/*
 * Holds an NPC's authored data as an editor-created asset: identity, speeds and typing sound kept
 * as strings and read back as enums with fallbacks, dialog lists per friendship level, and weekly
 * schedules per friendship level. ReloadSchedule fills the schedules from plan assets under a
 * Resources folder named by npcID. It sorts them by keywords in each asset name, then fills sparse
 * friendship levels from the level below. ReloadDialog rebuilds the dialog lists from localization
 * terms in the category named by the parsed NPC ID. Both reload methods depend on the four
 * friendship levels and seven days seeded by the constructor, and Clone deep-copies another NPC's
 * data into this one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using I2.Loc;
using TimeEnum;

[Serializable]
[CreateAssetMenu(fileName = "New NPC Data", menuName = "Chemist/NPC/NPC Data SO")]
public class NPCDataSO : SerializedScriptableObject
{
    public Texture2D npcIcon;
    /// <summary>
    /// Raw ID text; it also names the Resources subfolder ReloadSchedule loads plans from, and its
    /// parsed form names the localization category ReloadDialog reads.
    /// </summary>
    [HideInInspector]
    public string npcID;
    /// <summary>
    /// Uses case-sensitive Enum.TryParse, so an empty or unmatched string yields NONE, and NONE
    /// then becomes the category ReloadDialog queries.
    /// </summary>
    public NPCEnum.NpcID GetNpcID
    {
        get
        {
            if (!Enum.TryParse(this.npcID, out NPCEnum.NpcID id))
            {
                return NPCEnum.NpcID.NONE;
            }
            return id;
        }
    }
    public NPCEnum.NpcGender npcGender;
    public bool isDateable;
    /// <summary>
    /// Stored as the enum member's name text: the setter writes value.ToString(), and the getter
    /// falls back to NORMAL when the text does not parse.
    /// </summary>
    [HideInInspector]
    public string npcMovementSpeed;
    public NPCEnum.NpcMovementSpeedLevel GetNpcMovementSpeed
    {
        get
        {
            if (!Enum.TryParse(this.npcMovementSpeed, out NPCEnum.NpcMovementSpeedLevel id))
            {
                return NPCEnum.NpcMovementSpeedLevel.NORMAL;
            }
            return id;
        }
        set 
        {
            npcMovementSpeed = value.ToString();
        }
    }
    /// <summary>
    /// Uses the same string-backed pattern as movement speed, falling back to TypingSpeed.NORMAL.
    /// </summary>
    [HideInInspector]
    public string npcTalkingSpeed;
    public DialogEnum.TypingSpeed GetNpcTalkingSpeed
    {
        get
        {
            if (!Enum.TryParse(this.npcTalkingSpeed, out DialogEnum.TypingSpeed id))
            {
                return DialogEnum.TypingSpeed.NORMAL;
            }
            return id;
        }
        set
        {
            npcTalkingSpeed = value.ToString();
        }
    }
    /// <summary>
    /// Uses the same string-backed pattern for the typing sound, falling back to SFXID.NONE.
    /// </summary>
    [HideInInspector]
    public string npcTypingSound;
    public AudioEnum.SFXID GetSfxID
    {
        get
        {
            if (!Enum.TryParse(this.npcTypingSound, out AudioEnum.SFXID id))
            {
                return AudioEnum.SFXID.NONE;
            }
            return id;
        }
        set
        {
            npcTypingSound = value.ToString();
        }
    }
    /// <summary>
    /// This list and the gift list below hold one entry per friendship level at index level minus
    /// one, so ReloadDialog maps the number 2 in a term to index 1.
    /// </summary>
    public List<NPCDialogRandom> npcDialogData;
    public List<NPCDialogGift> npcGiftDialogData;
    /// <summary>
    /// This list and the three below are each rebuilt by SetDialogVariantList as a single variant
    /// 'A' holding every matching term.
    /// </summary>
    public List<NPCDialogVariant> npcRejectionDialogData;
    public List<NPCDialogVariant> npcAngryDialogData;
    public List<NPCDialogVariant> npcGreetingDialogData;
    public List<NPCDialogVariant> npcDiagnoseCompleteData;

    /// <summary>
    /// Expected to hold entries with fpLevel 1 to 4, each with one NPCPlanDay_List per weekday,
    /// because ReloadSchedule looks them up with FindIndex by fpLevel and by day.
    /// </summary>
    public List<NPCSchedule> npcSchedule;

    /// <summary>
    /// Catch-all lists that ReloadSchedule fills from plans whose asset names contain SICK,
    /// DEFAULT, WORK or FREE instead of a weekday.
    /// </summary>
    public NPCPlanDay_List sickPlanList;
    public NPCPlanDay_List defaultPlanList;
    public NPCPlanDay_List rainWorkPlanList;
    public NPCPlanDay_List rainFreePlanList;

    public NPCPlan sleepPlan;

    /// <summary>
    /// Seeds the dialog lists, four friendship schedules each with Monday to Sunday entries, and
    /// the special plan lists, giving the reload methods the structure they index into.
    /// </summary>
    public NPCDataSO()
    {
        npcDialogData = new List<NPCDialogRandom>();
        npcGiftDialogData = new List<NPCDialogGift>();
        npcRejectionDialogData = new List<NPCDialogVariant>();
        npcAngryDialogData = new List<NPCDialogVariant>();
        npcGreetingDialogData = new List<NPCDialogVariant>();
        npcDiagnoseCompleteData = new List<NPCDialogVariant>();
        npcSchedule = new List<NPCSchedule>
        {
            new NPCSchedule()
            {
                fpLevel = 1,
                daySchedule = new List<NPCPlanDay_List>
                {
                    new NPCPlanDay_List() { day = DayID.MONDAY },
                    new NPCPlanDay_List() { day = DayID.TUESDAY },
                    new NPCPlanDay_List() { day = DayID.WEDNESDAY },
                    new NPCPlanDay_List() { day = DayID.THURSDAY },
                    new NPCPlanDay_List() { day = DayID.FRIDAY },
                    new NPCPlanDay_List() { day = DayID.SATURDAY },
                    new NPCPlanDay_List() { day = DayID.SUNDAY }
                }
            },
            new NPCSchedule()
            {
                fpLevel = 2,
                daySchedule = new List<NPCPlanDay_List>
                {
                    new NPCPlanDay_List() { day = DayID.MONDAY },
                    new NPCPlanDay_List() { day = DayID.TUESDAY },
                    new NPCPlanDay_List() { day = DayID.WEDNESDAY },
                    new NPCPlanDay_List() { day = DayID.THURSDAY },
                    new NPCPlanDay_List() { day = DayID.FRIDAY },
                    new NPCPlanDay_List() { day = DayID.SATURDAY },
                    new NPCPlanDay_List() { day = DayID.SUNDAY }
                }
            },
            new NPCSchedule()
            {
                fpLevel = 3,
                daySchedule = new List<NPCPlanDay_List>
                {
                    new NPCPlanDay_List() { day = DayID.MONDAY },
                    new NPCPlanDay_List() { day = DayID.TUESDAY },
                    new NPCPlanDay_List() { day = DayID.WEDNESDAY },
                    new NPCPlanDay_List() { day = DayID.THURSDAY },
                    new NPCPlanDay_List() { day = DayID.FRIDAY },
                    new NPCPlanDay_List() { day = DayID.SATURDAY },
                    new NPCPlanDay_List() { day = DayID.SUNDAY }
                }
            },
            new NPCSchedule()
            {
                fpLevel = 4,
                daySchedule = new List<NPCPlanDay_List>
                {
                    new NPCPlanDay_List() { day = DayID.MONDAY },
                    new NPCPlanDay_List() { day = DayID.TUESDAY },
                    new NPCPlanDay_List() { day = DayID.WEDNESDAY },
                    new NPCPlanDay_List() { day = DayID.THURSDAY },
                    new NPCPlanDay_List() { day = DayID.FRIDAY },
                    new NPCPlanDay_List() { day = DayID.SATURDAY },
                    new NPCPlanDay_List() { day = DayID.SUNDAY }
                }
            }
        };
        sickPlanList = new NPCPlanDay_List { day = DayID.SICK_DAY };
        defaultPlanList = new NPCPlanDay_List();
        rainWorkPlanList = new NPCPlanDay_List();
        rainFreePlanList = new NPCPlanDay_List();
        // Replaces the plain dialog and gift lists with one pre-numbered entry per friendship
        // level, 1 to 4.
        InitDialog();
    }

    /// <summary>
    /// Resets every dialog list. The random and gift lists get fp entries numbered 1 to fp in
    /// order, so with the default fp of 4 index 3 is level 4. The four variant lists are left empty
    /// for SetDialogVariantList to refill.
    /// </summary>
    private void InitDialog(int fp = 4)
    {
        npcDialogData = new List<NPCDialogRandom>();
        for (int i = 0; i < fp; i++)
        {
            NPCDialogRandom d = new NPCDialogRandom(i + 1, 3);
            npcDialogData.Add(d);
        }
        npcGiftDialogData = new List<NPCDialogGift>();
        for (int i = 0; i < fp; i++)
        {
            NPCDialogGift d = new NPCDialogGift(i + 1);
            npcGiftDialogData.Add(d);
        }
        npcRejectionDialogData = new List<NPCDialogVariant>();
        npcAngryDialogData = new List<NPCDialogVariant>();
        npcGreetingDialogData = new List<NPCDialogVariant>();
        npcDiagnoseCompleteData = new List<NPCDialogVariant>();
    }

    /// <summary>
    /// Rebuilds all plan lists from the NPCPlan assets loaded from the Resources path
    /// NPCPlanDataSO/ plus npcID plus /PLAN. Previous contents are discarded first, so a plan
    /// removed from that folder no longer appears after a reload.
    /// </summary>
    public void ReloadSchedule()
    {
        // Reset
        List<NPCPlan> scheduleList = Resources.LoadAll<NPCPlan>("NPCPlanDataSO/" + npcID + "/PLAN").ToList();
        // Clears the plans of every day at every friendship level but keeps the level and day
        // entries themselves, which the routing below finds by FindIndex.
        for (int i = 0; i < npcSchedule.Count; i++)
        {
            for (int j = 0; j < npcSchedule[i].daySchedule.Count; j++) npcSchedule[i].daySchedule[j].plan = new List<NPCPlan>();
        }
        // Recreates the four special lists empty; the sick list is tagged SICK_DAY and the other
        // three MONDAY.
        sickPlanList = new NPCPlanDay_List();
        sickPlanList.day = DayID.SICK_DAY;
        sickPlanList.plan = new List<NPCPlan>();
        rainWorkPlanList = new NPCPlanDay_List();
        rainWorkPlanList.day = DayID.MONDAY;
        rainWorkPlanList.plan = new List<NPCPlan>();
        rainFreePlanList = new NPCPlanDay_List();
        rainFreePlanList.day = DayID.MONDAY;
        rainFreePlanList.plan = new List<NPCPlan>();
        defaultPlanList = new NPCPlanDay_List();
        defaultPlanList.day = DayID.MONDAY;
        defaultPlanList.plan = new List<NPCPlan>();

        // Masuk ke plan list yg tepat
        foreach (var p in scheduleList)
        {
            // Keywords are tested in this order and the first hit wins. A name containing both
            // SICK and MONDAY goes only to the sick list, and WORK is checked before FREE.
            if (p.name.Contains("SICK"))
            {
                sickPlanList.plan.Add(p);
                continue;
            }
            if (p.name.Contains("WORK"))
            {
                rainWorkPlanList.plan.Add(p);
                continue;
            }
            if (p.name.Contains("FREE"))
            {
                rainFreePlanList.plan.Add(p);
                continue;
            }
            if (p.name.Contains("DEFAULT"))
            {
                defaultPlanList.plan.Add(p);
                continue;
            }
            // Remaining plans need a weekday name in their asset name, tested Monday first; a plan
            // without one is skipped.
            DayID day;
            if (p.name.Contains("MONDAY")) day = DayID.MONDAY;
            else if (p.name.Contains("TUESDAY")) day = DayID.TUESDAY;
            else if (p.name.Contains("WEDNESDAY")) day = DayID.WEDNESDAY;
            else if (p.name.Contains("THURSDAY")) day = DayID.THURSDAY;
            else if (p.name.Contains("FRIDAY")) day = DayID.FRIDAY;
            else if (p.name.Contains("SATURDAY")) day = DayID.SATURDAY;
            else if (p.name.Contains("SUNDAY")) day = DayID.SUNDAY;
            else continue;
            // The friendship level is the first of the digits 1, 2, 3, 4 found anywhere in the
            // name, tested in that order. A name with MONDAY and 3 lands in level 3's Monday list,
            // a name containing both 1 and 3 counts as level 1, and a name with none of them is
            // skipped.
            int fp;
            if (p.name.Contains("1")) fp = 1;
            else if (p.name.Contains("2")) fp = 2;
            else if (p.name.Contains("3")) fp = 3;
            else if (p.name.Contains("4")) fp = 4;
            else continue;
            // Requires an npcSchedule entry for the level and a day entry for the weekday, as the
            // constructor seeds them.
            int fpIdx = npcSchedule.FindIndex(x => x.fpLevel == fp);
            int dayIdx = npcSchedule[fpIdx].daySchedule.FindIndex(x => x.day == day);
            npcSchedule[fpIdx].daySchedule[dayIdx].plan.Add(p);
        }
        // Set semua Friendship level, 2 copy dari 1, 3 copy dari 2, 4 copy dari 3
        int plan1, plan2, plan3;
        // In this fill-down pass, a level 2 day with fewer than four plans is replaced wholesale
        // by level 1's plans for the same day, dropping its own. For example, 3 plans on level 2
        // Monday become level 1's Monday plans. The added entries are the same NPCPlan objects as
        // level 1's, not clones.
        plan1 = npcSchedule.FindIndex(x => x.fpLevel == 1);
        plan2 = npcSchedule.FindIndex(x => x.fpLevel == 2);
        foreach (var p in npcSchedule[plan2].daySchedule)
        {
            if (p.plan == null || p.plan.Count < 4)
            {
                p.plan = new List<NPCPlan>();
                foreach (var p2 in npcSchedule[plan1].daySchedule.Find(x => x.day == p.day).plan)
                {
                    p.plan.Add(p2);
                }
            }
        }
        // Level 3 is filled after level 2, so a sparse level 3 day inherits level 2's already
        // filled list and through it level 1's; the level 1 branch is taken only when level 2 has
        // no day entries.
        plan3 = npcSchedule.FindIndex(x => x.fpLevel == 3);
        foreach (var p in npcSchedule[plan3].daySchedule)
        {
            if (p.plan == null || p.plan.Count < 4)
            {
                p.plan = new List<NPCPlan>();
                if (npcSchedule[plan2].daySchedule != null && npcSchedule[plan2].daySchedule.Count > 0)
                {
                    foreach (var p2 in npcSchedule[plan2].daySchedule.Find(x => x.day == p.day).plan)
                    {
                        p.plan.Add(p2);
                    }
                }
                else
                {
                    foreach (var p2 in npcSchedule[plan1].daySchedule.Find(x => x.day == p.day).plan)
                    {
                        p.plan.Add(p2);
                    }
                }
            }
        }
        // Level 4 is filled from level 3 the same way only for dateable NPCs; otherwise it keeps
        // just the plans routed to it directly.
        if (isDateable)
        {
            int plan4 = npcSchedule.FindIndex(x => x.fpLevel == 4);
            foreach (var p in npcSchedule[plan4].daySchedule)
            {
                if (p.plan == null || p.plan.Count < 4)
                {
                    p.plan = new List<NPCPlan>();
                    if (npcSchedule[plan3].daySchedule != null && npcSchedule[plan3].daySchedule.Count > 0)
                    {
                        foreach (var p2 in npcSchedule[plan3].daySchedule.Find(x => x.day == p.day).plan)
                        {
                            p.plan.Add(p2);
                        }
                    }
                    else
                    {
                        foreach (var p2 in npcSchedule[plan1].daySchedule.Find(x => x.day == p.day).plan)
                        {
                            p.plan.Add(p2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds all dialog lists from I2 Localization terms in the category named by GetNpcID.
    /// InitDialog runs first, so the per-level entries exist and earlier dialog is dropped.
    /// </summary>
    public void ReloadDialog()
    {
        InitDialog();
        // Get Daily Dialog
        string[] terms = LocalizationManager.GetTermsList(GetNpcID.ToString()).Where(x => x.Contains("DAILY_DIALOG")).ToList().ToArray();
        // Each term is category/KEY. Splitting on '_', position 2 is the level and the first
        // character of position 3 is the variant. For a category without underscores and the key
        // DAILY_DIALOG_2_B_1, the level is 2 (index 1) and the variant is 'B'.
        for (int k = 0; k < terms.Length; k++)
        {
            // A non-numeric level yields -1 and the term is skipped; a level text of 0 also gives
            // -1 and is skipped.
            int index = int.TryParse(terms[k].Split('_')[2], out index) ? index - 1 : -1;
            if (index != -1)
            {
                char var = terms[k].Split('_')[3][0];
                // Only variants already created by the NPCDialogRandom constructor are filled; a
                // letter with no matching variant is ignored.
                int variant = npcDialogData[index].dialogVariant.FindIndex(x => x.variant == var);
                if (variant != -1)
                {
                    // The dialog is built from the part after the slash, which is the term key
                    // without its category.
                    DialogData _data = new DialogData(GetNpcID, terms[k].Split('/')[1]);
                    npcDialogData[index].dialogVariant[variant].dialogList.Add(_data);
                }
            }
        }
        // Get Gift Dialog
        terms = LocalizationManager.GetTermsList(GetNpcID.ToString()).Where(x => x.Contains("GIFT_LEVEL")).ToList().ToArray();
        for (int k = 0; k < terms.Length; k++)
        {
            // Gift terms are read the same way, so GIFT_LEVEL_3 goes to index 2. Here the number
            // is parsed without a fallback, so it must be a valid level from 1 to the gift list's
            // count.
            int index = int.Parse(terms[k].Split('_')[2]) - 1;
            DialogData _data = new DialogData(GetNpcID, terms[k].Split('/')[1]);
            npcGiftDialogData[index].dialogList.Add(_data);
        }
        // Get Rejection Dialog
        SetDialogVariantList(ref npcRejectionDialogData, "REJECTION_DIALOG");
        SetDialogVariantList(ref npcAngryDialogData, "ANGRY_DIALOG");
        SetDialogVariantList(ref npcGreetingDialogData, "GREETING_DIALOG");
        SetDialogVariantList(ref npcDiagnoseCompleteData, "DIAGNOSE_COMPLETE");
    }
    /// <summary>
    /// Replaces the given list with one variant 'A' and appends a dialog for every term in the
    /// NPC's category whose name contains the keyword. The ref is required because the field itself
    /// is reassigned, not just its contents. With no matching terms the result is a single empty
    /// variant.
    /// </summary>
    private void SetDialogVariantList(ref List<NPCDialogVariant> _dialogVariantList, string _terms)
    {
        _dialogVariantList = new List<NPCDialogVariant>();
        NPCDialogVariant variant = new NPCDialogVariant('A');
        variant.variant = 'A';
        variant.dialogList = new List<DialogData>();
        _dialogVariantList.Add(variant);
        string[] terms = LocalizationManager.GetTermsList(GetNpcID.ToString()).Where(x => x.Contains(_terms)).ToList().ToArray();
        for (int k = 0; k < terms.Length; k++)
        {
            DialogData _data = new DialogData(GetNpcID, terms[k].Split('/')[1]);
            _dialogVariantList[0].dialogList.Add(_data);
        }
    }

    /// <summary>
    /// Deep-copies another NPC's data into this one, rebuilding dialog entries and plans through
    /// their Clone methods rather than sharing them; npcIcon and sleepPlan are left as they are on
    /// this object.
    /// </summary>
    public void Clone(NPCDataSO npc)
    {
        npcID = npc.npcID;
        npcGender = npc.npcGender;
        npcTypingSound = npc.npcTypingSound;
        isDateable = npc.isDateable;
        npcMovementSpeed = npc.npcMovementSpeed;
        npcTalkingSpeed = npc.npcTalkingSpeed;
        npcGiftDialogData = new List<NPCDialogGift>();
        // Gift entries are renumbered by position, so the copy's levels run from 1 to count
        // whatever the source entries held.
        for (int i = 0; i < npc.npcGiftDialogData.Count; i++)
        {
            NPCDialogGift g = new NPCDialogGift(i + 1);
            g.dialogList = CloneDialogList(npc.npcGiftDialogData[i].dialogList);
            npcGiftDialogData.Add(g);
        }
        npcRejectionDialogData = CloneVariantList(npc.npcRejectionDialogData);
        npcAngryDialogData = CloneVariantList(npc.npcAngryDialogData);
        npcGreetingDialogData = CloneVariantList(npc.npcGreetingDialogData);
        npcDiagnoseCompleteData = CloneVariantList(npc.npcDiagnoseCompleteData);
        sickPlanList = ClonePlanList(npc.sickPlanList);
        defaultPlanList = ClonePlanList(npc.defaultPlanList);
        rainWorkPlanList = ClonePlanList(npc.rainWorkPlanList);
        rainFreePlanList = ClonePlanList(npc.rainFreePlanList);
        npcDialogData = new List<NPCDialogRandom>();
        for (int i = 0; i < npc.npcDialogData.Count; i++)
        {
            // The level is then set from the position, and the constructor's variant list is
            // replaced by copies of the source's variants, letters included.
            NPCDialogRandom d = new NPCDialogRandom(1, 3);
            d.fpLevel = i + 1;
            d.dialogVariant = new List<NPCDialogVariant>();
            for (int j = 0; j < npc.npcDialogData[i].dialogVariant.Count; j++)
            {
                NPCDialogVariant v1 = new NPCDialogVariant('A');
                v1.variant = npc.npcDialogData[i].dialogVariant[j].variant;
                v1.dialogList = new List<DialogData>();
                foreach (var v in npc.npcDialogData[i].dialogVariant[j].dialogList)
                {
                    DialogData d1 = new DialogData(NPCEnum.NpcID.NONE, "");
                    d1.Clone(v);
                    v1.dialogList.Add(d1);
                }
                d.dialogVariant.Add(v1);
            }
            npcDialogData.Add(d);
        }
        // Each day's plans are cloned one by one. Unlike ClonePlanList, this loop expects every
        // source day to have a non-null plan list.
        npcSchedule = new List<NPCSchedule>();
        foreach (var s in npc.npcSchedule)
        {
            NPCSchedule s1 = new NPCSchedule();
            s1.fpLevel = s.fpLevel;
            s1.daySchedule = new List<NPCPlanDay_List>();
            foreach (var ds in s.daySchedule)
            {
                NPCPlanDay_List dayList = new NPCPlanDay_List { day = ds.day, plan = new List<NPCPlan>() };
                foreach (var p in ds.plan)
                {
                    NPCPlan plan = new NPCPlan();
                    plan.Clone(p);
                    dayList.plan.Add(plan);
                }
                s1.daySchedule.Add(dayList);
            }
            npcSchedule.Add(s1);
        }
    }

    /// <summary>
    /// Returns a new list of new DialogData objects, each filled by Clone from the source entry; an
    /// empty source gives an empty list.
    /// </summary>
    private List<DialogData> CloneDialogList(List<DialogData> src)
    {
        List<DialogData> list = new List<DialogData>();
        foreach (var v in src)
        {
            DialogData d1 = new DialogData(NPCEnum.NpcID.NONE, "");
            d1.Clone(v);
            list.Add(d1);
        }
        return list;
    }

    private List<NPCDialogVariant> CloneVariantList(List<NPCDialogVariant> src)
    {
        List<NPCDialogVariant> list = new List<NPCDialogVariant>();
        foreach (var sv in src)
        {
            NPCDialogVariant v1 = new NPCDialogVariant(sv.variant);
            v1.variant = sv.variant;
            v1.dialogList = CloneDialogList(sv.dialogList);
            list.Add(v1);
        }
        return list;
    }

    /// <summary>
    /// Keeps the day and clones each plan; a null source plan list yields an empty list rather than
    /// null.
    /// </summary>
    private NPCPlanDay_List ClonePlanList(NPCPlanDay_List src)
    {
        NPCPlanDay_List dayList = new NPCPlanDay_List { day = src.day, plan = new List<NPCPlan>() };
        if (src.plan != null)
        {
            foreach (var p in src.plan)
            {
                NPCPlan plan = new NPCPlan();
                plan.Clone(p);
                dayList.plan.Add(plan);
            }
        }
        return dayList;
    }
}
