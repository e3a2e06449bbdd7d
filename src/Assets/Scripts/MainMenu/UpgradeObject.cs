/*
 * An upgradeable scene object whose before and after variants are swapped through AStarScanner.
 * Awake parses the GameObject's name into an UpgradeID and registers the object with
 * ChemistUpgradeManager. RefreshUpgradeObject then activates the variant that matches the
 * manager's saved state. ApplyUpgrade plays the event stored by name in eventString.
 */
using UnityEngine;

public class UpgradeObject : MonoBehaviour
{
    [SerializeField] GameObject beforeUpgrade;
    [SerializeField] GameObject afterUpgrade;

    UpgradeEnum.UpgradeID upgradeID;

    [HideInInspector] public string eventString;

    private void Awake()
    {
        InitChemistCustomObject();
    }

    protected void InitChemistCustomObject()
    {
        // The GameObject's name must exactly match an UpgradeID member. Otherwise Enum.Parse
        // throws and REGISTER is not reached.
        upgradeID = (UpgradeEnum.UpgradeID)System.Enum.Parse(typeof(UpgradeEnum.UpgradeID), this.name);

        ChemistUpgradeManager.REGISTER(this);
    }

    public virtual void ApplyUpgrade()
    {
        if (GetEventID != ChemistEventEnum.ChemistEventID.NONE)
        {
            ChemistEventManager.PLAY_EVENT(GetEventID);
        }
    }

    /// <summary>
    /// Unlike RefreshUpgradeObject, this shows the after variant without checking the saved upgrade
    /// state.
    /// </summary>
    public virtual void ApplyBeforeAfter()
    {
        AStarScanner.Instance.ObjectActivate(beforeUpgrade, false);
        AStarScanner.Instance.ObjectActivate(afterUpgrade, true);
    }

    public virtual void RefreshUpgradeObject()
    {
        if(beforeUpgrade == null || afterUpgrade == null)
        {
            Debug.LogError("NULL BEFORE-AFTER UPGRADE : "+this.name);
            return;
        }

        AStarScanner.Instance.ObjectActivate(beforeUpgrade, !ChemistUpgradeManager.GET_UPGRADE_STATE(GetUpgradeID));
        AStarScanner.Instance.ObjectActivate(afterUpgrade, ChemistUpgradeManager.GET_UPGRADE_STATE(GetUpgradeID));
    }
    public virtual UpgradeEnum.UpgradeID GetUpgradeID { get { return upgradeID; } }

    /// <summary>
    /// eventString is parsed on each read, and a null or unknown name gives NONE. The setter stores
    /// the enum name, so a set followed by a get returns the same id.
    /// </summary>
    public ChemistEventEnum.ChemistEventID GetEventID 
    { 
        get 
        { 
            ChemistEventEnum.ChemistEventID id;
            if(!System.Enum.TryParse(eventString, out id))
            {
                return ChemistEventEnum.ChemistEventID.NONE;
            }

            return id;
        }

        set 
        {
            eventString = value.ToString();
        }
    } 
}
