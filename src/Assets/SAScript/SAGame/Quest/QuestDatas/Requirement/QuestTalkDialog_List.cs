/// <summary>
/// Serializable pair of an NPC name string and a DialogData. GetNPC parses the string into an NpcID
/// and gives NONE when the parse fails.
/// </summary>
[System.Serializable]
public class QuestTalkDialog_List
{
    public string npc;
    public DialogData dialog;

    public QuestTalkDialog_List(string _npc, DialogData _dialog)
    {
        npc = _npc;
        dialog = _dialog;
    }

    public NPCEnum.NpcID GetNPC
    {
        get
        {
            NPCEnum.NpcID id;
            if (System.Enum.TryParse(this.npc, out id))
                return id;
            return NPCEnum.NpcID.NONE;
        }
    }
}
