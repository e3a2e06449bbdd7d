using UnityEngine;

public class SocialListButton : JournalListButton
{
}
