/*
 * Journal list button that also carries a bulletin ID string, read back through GetBulletinID.
 */
using UnityEngine;

public class NewsBoardButton : JournalListButton
{
    string bulletinID;

    public void SetBulletinInfoID(string _id)
    {
        this.bulletinID = _id;
    }

    public string GetBulletinID
    {
        get
        {
            return bulletinID;
        }
    }
}
