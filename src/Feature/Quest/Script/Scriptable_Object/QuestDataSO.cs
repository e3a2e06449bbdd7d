using System;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Data single quest dalam bentuk Scriptableobject. Merupakan sandi seluruh data untuk quest.
/// Nama + ID + Deskripsi + Requirement + Status Biar aman simpan ini harus diClone dan di setuo jadi template quest buka referensi modifikasi ini.
/// 
/// </summary>
[Serializable]
public class QuestDataSO : ScriptableObject
{
    /// <summary>
    /// ID dari quest, Acuan generate object quest.
    /// </summary>
    public string questID;

    /// <summary>
    /// ID dari quest giver. Tampilkan potrait npc tergantung ID npc ini.
    /// </summary>
    public string questGiver;

    /// <summary>
    /// Menentukan type quest. command quest(harus segera di kerjakan) atau board quest (langsung bisa di selesaikan)
    /// </summary>
    public string questType;

    /// <summary>
    /// Nama dari quest.
    /// </summary>
    public string questName;

    /// <summary>
    /// Detail dari quest. 
    /// </summary>
    public string questInfoDetail;

    /// <summary>
    /// Tipe dari requirement jadinya berat buat akses game load requirement karena setiap requirement kelasnya beda-beda.
    /// </summary>
    public string questReqType;

    /// <summary>
    /// Pengaturan Quest board, kalo bypass report = true maka retry text = "bisa di kerjakan kapan aja" kalo false maka retry text = "bisa di Report"
    /// </summary>
    public bool isBypassReport;

    /// <summary>
    /// Pengaturan untuk quest yang fixed position.
    /// </summary>
	public bool isOverridePosition;

    /// <summary>
    /// Pengaturan type quest.
    /// </summary>
	public bool isQuestBoard;

    /// <summary>
    /// Delay berapa hari ketika quest di generate, sebelum quest bisa di selesaikan.
    /// </summary>
	public int dayDelay;

    /// <summary>
    /// Posisi dari quest.
    /// </summary>
    public Vector2 questPosition;

    /// <summary>
    /// Posisi di peta dari quest.
    /// </summary>
    public string questFieldID; 

    /// <summary>
    /// Data dari quest kill monster, akan ada input di inspector jika questRequirementType = KILL_MONSTER.
    /// </summary>
    public QuestKillRequirement questKillRequirement;

    /// <summary>
    /// Data dari quest collect item, akan ada input di inspector jika questRequirementType = COLLECT_ITEM.
    /// </summary>
    public QuestCollectRequirement questCollectRequirement;

    /// <summary>
    /// Data dari quest talk to npc, akan ada input di inspector jika questRequirementType = TALK_TO_NPC.
    /// </summary>
    public QuestTalkRequirement questTalkRequirement;

    /// <summary>
    /// Data dari quest event, akan ada input di inspector jika questRequirementType = EVENT.
    /// </summary>
    public QuestEventRequirement questEventRequirement;

    /// <summary>
    /// Data dari quest progression, akan ada input di inspector jika questRequirementType = PROGRESSION.
    /// </summary>
    public QuestProgressRequirement questProgressRequirement;

    /// <summary>
    /// Data dari item yang akan di antar, akan ada input di inspector jika questRequirementType = DELIVERY ITEM
    /// </summary>
    public QuestDeliveryRequirement questDeliveryRequirement;

    /// <summary>
    /// Data reward yang di didapat ketika quest Selesai.
    /// </summary>
    public CompleteDataSO questPostCompleteData;

    /// <summary>
    /// Data reward yang di didapat ketika quest ini ada penerus, di kasih supaya pemain rugi ketika menyelesaikan quest secara berurutan. 
    /// </summary>
    public CompleteDataSO questPreCompleteData;

    public bool generateRequirement = true;
    public bool updateQuest = true;

    /// <summary>
    /// Utility buat ngambil ID tapi baca dari enum.
    /// </summary>
    public ChemistQuestEnum.ChemistQuestID GetQuestID
    {
        // questID, questGiver and questFieldID each read as NONE when the stored name matches no
        // enum member. The match is case-sensitive.
        get
        {
            ChemistQuestEnum.ChemistQuestID id;
            if (!Enum.TryParse<ChemistQuestEnum.ChemistQuestID>(questID, out id))
            {
                return ChemistQuestEnum.ChemistQuestID.NONE;
            }
            return id;
        }
    }

    /// <summary>
    /// Utility buat ngambil Quest Giver tapi baca dari enum.
    /// </summary>
    public NPCEnum.NpcID GetQuestGiver
    {
        get
        {
            NPCEnum.NpcID id;
            if (!Enum.TryParse<NPCEnum.NpcID>(questGiver, out id))
            {
                return NPCEnum.NpcID.NONE;
            }
            return id;
        }
    }

    /// <summary>
    /// Utility buat ngambil Quest Type tapi baca dari enum.
    /// </summary>
    public QuestEnum.QuestType GetQuestType
    {
        // An unrecognised questType reads as BOARD, so a mistyped name yields a board quest. This
        // value is read separately from isQuestBoard, and the two fields are set independently.
        get
        {
            QuestEnum.QuestType type;
            if (!Enum.TryParse<QuestEnum.QuestType>(questType, out type))
            {
                return QuestEnum.QuestType.BOARD;
            }
            return type;
        }
    }

    /// <summary>
    /// Utility buat ngambil QuestFieldID tapi baca dari enum.
    /// </summary>
    public GlobalEnum.FieldID GetQuestFieldID
    {
        get
        {
            GlobalEnum.FieldID id;
            if (!Enum.TryParse<GlobalEnum.FieldID>(questFieldID, out id))
            {
                return GlobalEnum.FieldID.NONE;
            }
            return id;
        }
    }

    /// <summary>
    /// Utility buat ngambil QuesteRequirementType tapi baca dari enum.
    /// </summary>
    public QuestEnum.QuestRequirementType GetQuestRequirementType
    {
        // An unknown questReqType reads as NONE, and GetQuestRequirement then returns null.
        get
        {
            QuestEnum.QuestRequirementType _type;
            if (!Enum.TryParse<QuestEnum.QuestRequirementType>(questReqType, out _type))
            {
                return QuestEnum.QuestRequirementType.NONE;
            }
            return _type;
        }

        // Stores the enum name, which the getter above parses back. The other requirement blocks
        // are left untouched when the type changes.
        set { questReqType = value.ToString(); }
    }

    /// <summary>
    /// Akses data requirement sesuai dengan type requirement.
    /// </summary>
    public QuestRequirement GetQuestRequirement
    {
        // Every asset carries all six requirement blocks. Only the block matching the requirement
        // type is returned here. The other five may still hold data but are not reached through
        // this property.
        get
        {
            switch (GetQuestRequirementType)
            {
                case QuestEnum.QuestRequirementType.KILL_MONSTERS: return questKillRequirement;
                case QuestEnum.QuestRequirementType.COLLECT_ITEMS: return questCollectRequirement;
                case QuestEnum.QuestRequirementType.ITEM_DELIVERY: return questDeliveryRequirement;
                case QuestEnum.QuestRequirementType.TALK_TO_NPC: return questTalkRequirement;
                case QuestEnum.QuestRequirementType.TRIGGER_EVENT: return questEventRequirement;
                case QuestEnum.QuestRequirementType.PROGRESSION: return questProgressRequirement;
            }

            // NONE, or any type without a case above, ends up here, so callers must handle null.
            return null;
        }
    }
}
