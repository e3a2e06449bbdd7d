/*
 * Saves one quest's ID and state as plain strings and converts them back to quest enums when read.
 */
using ChemistQuestEnum;
using QuestEnum;
using System;

[Serializable]
public class QuestStateData
{
    public string questID;
    public string questState;

    public QuestStateData() { }

    public QuestStateData(string questID, string questState)
    {
        this.questID = questID;
        this.questState = questState;
    }

    /// <summary>
    /// Copies both strings from the given data, overwriting this instance.
    /// </summary>
    public void Clone(QuestStateData data)
    {
        this.questID = data.questID;
        this.questState = data.questState;
    }

    public ChemistQuestID GetQuestID
    {
        get
        {
            // Enum.TryParse also accepts numeric strings, so a value such as "5" parses even if no
            // named member has that value.
            if (Enum.TryParse<ChemistQuestID>(questID, out ChemistQuestID result))
            {
                return result;
            }

            // Unparseable or missing IDs read as NONE.
            return ChemistQuestID.NONE;
        }
    }

    public QuestState GetQuestState
    {
        get
        {
            if (Enum.TryParse<QuestState>(questState, out QuestState result))
            {
                return result;
            }

            // An unreadable state falls back to AVAILABLE, so that quest is treated as not yet
            // started.
            return QuestState.AVAILABLE;
        }
    }
}
