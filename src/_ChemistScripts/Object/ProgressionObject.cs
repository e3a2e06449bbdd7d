/*
 * Registers a scene object with ChemistObjectManager on Awake. It then sets the object's active
 * state from the saved progression entry with the same ID, adding an entry built from
 * defaultActive when none exists. If either manager collection is null, Awake does nothing and the
 * object keeps its scene state.
 */
using UnityEngine;

public class ProgressionObject : MonoBehaviour
{
    [SerializeField] private ChemistProgressionObjEnum.ProgressObjID progressObjID;
    [SerializeField] private bool defaultActive;

    private void Awake()
    {
        if (ChemistObjectManager.progressionGameObjPool == null || ChemistObjectManager.progressionObjDataList == null)
            return;

        ChemistObjectManager.progressionGameObjPool[progressObjID] = gameObject;

        ProgressionObjData data = ChemistObjectManager.progressionObjDataList.Find(x => x.GetProgressionID == progressObjID);
        if (data == null)
        {
            data = new ProgressionObjData();
            data.GetProgressionID = progressObjID;
            data.isActive = defaultActive;
            ChemistObjectManager.progressionObjDataList.Add(data);
        }

        gameObject.SetActive(data.isActive);
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns to defaultActive without changing the saved entry, as Activate and Deactivate also
    /// do. Unity also calls a method named Reset in the editor when the component is added or
    /// reset.
    /// </summary>
    public void Reset()
    {
        gameObject.SetActive(defaultActive);
    }
}
