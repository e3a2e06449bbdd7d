using UnityEngine;

public class SocialListButton : JournalListButton
{
    //shown when the npc is sick or away
    public GameObject sickInfo;
}
