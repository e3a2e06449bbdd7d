using UnityEngine;

public class FoodJournalInfo : JournalInfo
{
}
