using UnityEngine;

public class MaterialJournalInfo : JournalInfo
{
}
