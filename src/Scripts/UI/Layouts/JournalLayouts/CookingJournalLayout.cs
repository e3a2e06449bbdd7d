/*
 * Journal layout with no members of its own; it behaves exactly as JournalLayout.
 */
using UnityEngine;

public class CookingJournalLayout : JournalLayout
{
}
