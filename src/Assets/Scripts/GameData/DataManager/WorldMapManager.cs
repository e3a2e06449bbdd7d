/*
 * Tracks which map resources are discovered and which fast travel points are open, as flags keyed
 * by enum member name. It raises events so the map can refresh. INIT loads the fast travel
 * positions, forwards upgrade completion and calls RESET, which adds a false entry for each enum
 * member except NONE. LOAD rewrites just those keys from a SaveObject and raises both update
 * events. SAVE hands the live dictionaries to SaveSystemManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class WorldMapManager
{
    private static MapResourceState mapResourceState;
    private static FastTravelState fastTravelState;
    private static FastTravelPointSO fastTravelPoint;

    public static EventHandler OnFastTravelPointUpdate;
    public static EventHandler OnResourcesPointUpdate;
    public static EventHandler OnMapObstacleUpdate;
    public static EventHandler OnMaterialDiscover;

    public static void INIT()
    {
        fastTravelPoint = Resources.Load<FastTravelPointSO>("Settings/FAST_TRAVEL_POINT");
        ChemistUpgradeManager.OnUpgradeComplete += OnUpgradeComplete;
        RESET();
    }

    public static void RESET()
    {
        mapResourceState = null;
        mapResourceState = new MapResourceState();
        foreach (MapResourceEnum.MapResourceID _id in Enum.GetValues(typeof(MapResourceEnum.MapResourceID)))
        {
            if (_id == MapResourceEnum.MapResourceID.NONE)
                continue;

            mapResourceState.Add(_id.ToString(), false);
        }

        fastTravelState = null;
        fastTravelState = new FastTravelState();
        foreach (FastTravelEnum.FastTravelID _id in Enum.GetValues(typeof(FastTravelEnum.FastTravelID)))
        {
            if (_id == FastTravelEnum.FastTravelID.NONE)
                continue;

            fastTravelState.Add(_id.ToString(), false);
        }
    }

    private static void OnUpgradeComplete(object s, EventArgs e)
    {
        // Upgrade completion is passed on as a map obstacle update with the same sender and
        // arguments.
        OnMapObstacleUpdate?.Invoke(s, e);
    }

    public static void DISCOVER_MAP_RESOURCE(MapResourceEnum.MapResourceID _id)
    {
        // Ignoring NONE and resources already found makes the events fire once per resource.
        if (_id == MapResourceEnum.MapResourceID.NONE || GET_MAP_RESOURCE_STATE_BY_ID(_id))
            return;

        mapResourceState[_id.ToString()] = true;
        // OnMaterialDiscover receives the resource id as its sender, and OnResourcesPointUpdate
        // receives true.
        OnMaterialDiscover?.Invoke(_id, EventArgs.Empty);
        OnResourcesPointUpdate?.Invoke(true, EventArgs.Empty);
    }

    public static void OPEN_FAST_TRAVEL_POINT(FastTravelEnum.FastTravelID _id)
    {
        if (_id == FastTravelEnum.FastTravelID.NONE || GET_FAST_TRAVEL_STATE_BY_ID(_id))
            return;

        fastTravelState[_id.ToString()] = true;
        UIManager.NOTIFICATION_UI_MANAGER.CallEtcNotification(NotificationEnum.NotificationID.FAST_TRAVEL);
        OnFastTravelPointUpdate?.Invoke(true, EventArgs.Empty);
    }

    #region SAVE SYSTEM
    public static void SAVE()
    {
        SaveSystemManager.saveObject.mapResourceState = mapResourceState;
        SaveSystemManager.saveObject.fastTravelState = fastTravelState;
    }

    public static void LOAD(SaveObject save)
    {
        bool _state = false;
        // The keys are copied to a list because the dictionary cannot be written while its Keys
        // are being enumerated. Keys absent from the save become false.
        List<string> _keys = new List<string>(mapResourceState.Keys);
        for (int i = 0; i < _keys.Count; i++)
        {
            if (save.mapResourceState == null || !save.mapResourceState.TryGetValue(_keys[i], out _state)) { _state = false; }
            mapResourceState[_keys[i]] = _state;
        }

        _keys = new List<string>(fastTravelState.Keys);
        for (int i = 0; i < _keys.Count; i++)
        {
            if (save.fastTravelState == null || !save.fastTravelState.TryGetValue(_keys[i], out _state)) { _state = false; }
            fastTravelState[_keys[i]] = _state;
        }

        // Both events fire after everything is restored, so listeners read the loaded state.
        OnResourcesPointUpdate?.Invoke(true, EventArgs.Empty);
        OnFastTravelPointUpdate?.Invoke(true, EventArgs.Empty);
    }
    #endregion

    #region GET
    public static bool GET_MAP_RESOURCE_STATE_BY_ID(MapResourceEnum.MapResourceID _id)
    {
        bool _state = false;
        // An id with no entry, including NONE, reads as false.
        mapResourceState.TryGetValue(_id.ToString(), out _state);
        return _state;
    }

    public static bool GET_FAST_TRAVEL_STATE_BY_ID(FastTravelEnum.FastTravelID _id)
    {
        bool _state = false;
        fastTravelState.TryGetValue(_id.ToString(), out _state);
        return _state;
    }

    public static Vector3 GET_FAST_TRAVEL_POSITION(FastTravelEnum.FastTravelID _id)
    {
        // A missing settings asset or id is logged and gives the origin.
        if (fastTravelPoint == null || !fastTravelPoint.HasKey(_id))
        {
            Debug.LogError("WORLD MAP : NO FAST TRAVEL POSITION FOR " + _id);
            return Vector3.zero;
        }

        return fastTravelPoint.GetPosition(_id);
    }
    #endregion
}
