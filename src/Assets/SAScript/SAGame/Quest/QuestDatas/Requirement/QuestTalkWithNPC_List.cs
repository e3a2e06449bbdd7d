/// <summary>
/// Serializable NPC name with a talked flag. GetNPC parses the name into an NpcID and returns NONE
/// when the parse fails.
/// </summary>
[System.Serializable]
public class QuestTalkWithNPC_List
{
    public string npc;
    public bool talked;

    public QuestTalkWithNPC_List(string _npc, bool _talked)
    {
        npc = _npc;
        talked = _talked;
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
