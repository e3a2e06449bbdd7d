/*
 * Base for world objects sorted by height. SetObjectDepth sets local z to world y over 10, so y
 * 200 gives z 20; it runs at Awake and, unless setDepthOnEnable is off, on each enable. Subclasses
 * hook in through InitChemistCustomObject, ResetObject and the trigger methods, and ignoreLayer
 * turns depth sorting off.
 */
using UnityEngine;

public class ChemistCustomObject : MonoBehaviour
{
    protected bool isActive;
    [SerializeField] protected bool setDepthOnEnable = true;
    [SerializeField] protected bool ignoreLayer;

    void Awake()
    {
        SetObjectDepth();
        InitChemistCustomObject();
    }

    private void Start()
    {
        
    }

    private void OnEnable()
    {
        if (setDepthOnEnable)
        {
            SetObjectDepth();
        }
    }

    protected virtual void InitChemistCustomObject()
    {
    }

    public virtual void ResetObject()
    {

    }

    public virtual void OnTriggerEnter()
    {
    }

    public virtual void OnTriggerExit()
    {
    }

    public virtual void SetObjectDepth()
    {
        if(ignoreLayer)
        {
            return;
        }

        Vector3 position = this.transform.position;
        Vector3 posCurrent = this.transform.localPosition;

        float posY = position.y / 10;
        posCurrent.z = posY;

        this.transform.localPosition = posCurrent;
    }
}
