using UnityEngine;

public class QuestListButton : JournalListButton
{
}
