/*
 * Singleton whose first access subscribes it to TimeManager's day start and to the save system's
 * save and load events. Each new day regenerates enemies, then resources, unless the event's
 * sender flags the day as starting from a load. Saving and loading cover only the resource table.
 */
using System;

public class TempSavePerDayManager
{
    private static TempSavePerDayManager instance;
    public static TempSavePerDayManager Instance
    {
        get
        {
            if (instance == null)
                instance = new TempSavePerDayManager();
            return instance;
        }
    }

    private TempSavePerDayManager()
    {
        TimeManager.OnDayBeforeStart += OnDayBeforeStart;
        SaveSystemManager.OnSavingData += SAVE;
        SaveSystemManager.OnLoadData += LOAD;
    }

    public void GENERATE()
    {
        TempData_ENEMY_PerDay.Instance.Generate();
        TempData_RESOURCES_PerDay.Instance.Generate();
    }

    private void OnDayBeforeStart(object s, EventArgs e)
    {
        bool _isFromLoad = (bool)s;
        if (!_isFromLoad)
            GENERATE();
    }

    private void SAVE()
    {
        TempData_RESOURCES_PerDay.Instance.Save();
    }

    private void LOAD(SaveObject save)
    {
        TempData_RESOURCES_PerDay.Instance.Load(save);
    }
}
