// Stand-in for the GOG Galaxy achievement service (the game's GogGalaxyManager over the Galaxy SDK):
// no one is ever signed in, so progress is neither stored nor reported and no achievement unlocks.
using System;

public class GogGalaxyManager
{
    public static GogGalaxyManager Instance { get; } = new GogGalaxyManager();

    public bool IsSignedIn(bool silent)
    {
        return false;
    }

    public void SetProgressAchievement(Enum group, int amount)
    {
    }

    public int GetProgressAchievement(Enum group)
    {
        return 0;
    }

    public void UnlockAchievement(Enum id)
    {
    }
}
