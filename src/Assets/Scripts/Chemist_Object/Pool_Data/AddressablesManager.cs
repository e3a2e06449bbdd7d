/*
 * Loads Unity Addressables assets through coroutines and reports results through callbacks that
 * carry a status, the result and the key or label. INIT must be called to set Instance and keep
 * the object across scene loads; OnDestroy clears Instance. The single path loads one asset by
 * key. The multiple path looks up every location for a label and type, starts one load per
 * location, waits until each load has appended its result, and then calls back with the whole
 * list. loadProcessCount counts multiple loads started and is never lowered here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using UnityEngine.U2D;

public class AddressablesManager : MonoBehaviour
{
    public static AddressablesManager Instance;

    public int loadProcessCount;

    public void INIT()
    {
        Instance = this;

        loadProcessCount = 0;

        DontDestroyOnLoad(this);
    }

    private void OnDestroy()
    {
        Instance = null;
    }
    #region Single
    public Coroutine LoadAssetAsync<T>(string objectName, System.Action<AsyncOperationStatus, System.Object, string> callback = null)
    {
        return StartCoroutine(WaitingLoadAssetAsync<T>(objectName, callback));
    }

    public IEnumerator WaitingLoadAssetAsync<T>(string objectName, Action<AsyncOperationStatus, object, string> callback)
    {

        var handle = Addressables.LoadAssetAsync<T>(objectName);
        yield return handle;

        // objectName is passed back so a callback shared by several loads can tell which key
        // finished.
        callback?.Invoke(handle.Status, handle.Result, objectName);
    }
    #endregion

    #region Multiple
    public Coroutine LoadAssetsAsync<T>(string label, Type type, System.Action<AsyncOperationStatus, System.Object, string> callback = null)
    {
        loadProcessCount++;
        return StartCoroutine(WaitingLoadAssetsAsync<T>(label, type, callback));
    }

    public IEnumerator WaitingLoadAssetsAsync<T>(string label, Type type, Action<AsyncOperationStatus, object, string> callback)
    {
        List<T> pList = new List<T>();
        var locationHandle = Addressables.LoadResourceLocationsAsync(label, type);
        yield return locationHandle;
        // The target count is fixed to the number of locations found. A label with no locations
        // completes at once with an empty list.
        int total = locationHandle.Result.Count;
        for (int i = 0; i < locationHandle.Result.Count; i++)
        {
            StartCoroutine(WaitingLoadAssetAsync(locationHandle.Result[i], pList));
        }

        // Polls once per frame until every load has added its result. List order follows
        // completion order, not location order.
        while (total != pList.Count)
        {
            yield return null;
        }

        // The status passed here belongs to the location lookup, not to the individual asset
        // loads.
        callback?.Invoke(locationHandle.Status, pList, label);
    }
    private IEnumerator WaitingLoadAssetAsync<T>(IResourceLocation location, List<T> list)
    {
        var handle = Addressables.LoadAssetAsync<T>(location);
        yield return handle;
        // Results are appended whatever the load status is, which is what lets the count reach the
        // total.
        list.Add(handle.Result);
    }
    #endregion


}
