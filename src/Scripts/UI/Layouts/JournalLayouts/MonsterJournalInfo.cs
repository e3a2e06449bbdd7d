using UnityEngine;

public class MonsterJournalInfo : JournalInfo
{
}
