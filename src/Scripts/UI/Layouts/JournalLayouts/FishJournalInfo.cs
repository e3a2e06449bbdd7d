using UnityEngine;

public class FishJournalInfo : JournalInfo
{
}
