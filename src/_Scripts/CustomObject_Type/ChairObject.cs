/*
 * Seat that registers with ChemistInteractibleManager on init and lets a MainCharacter sit through
 * Interact when the seat is free or already theirs. Set and SetEvent both remember where the
 * character stood and move it to the sit point, facing sitDirection. Only Set records the
 * occupant; SetEvent hands the chair to ChemistEventPlayer instead.
 */
using UnityEngine;

public class ChairObject : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] private GlobalEnum.Direction sitDirection = GlobalEnum.Direction.Bottom;
    [SerializeField] private Vector3 sitOffset;
    [SerializeField] private Vector3 npcWaitOffset = new Vector3(0f, -20f, 0f);
    [SerializeField] private InteractionEnum.InteractionID interactionID = InteractionEnum.InteractionID.SIT;

    private MainCharacter character;
    private Vector3 lastStandPosition;

    protected override void InitChemistCustomObject()
    {
        base.InitChemistCustomObject();
        ChemistInteractibleManager.REGISTER(this);
    }

    public void Set(MainCharacter _chara, Vector3 _offset)
    {
        character = _chara;
        // This is read before PlaceCharacter moves the character, so it keeps the spot they stood
        // on before sitting.
        lastStandPosition = _chara.transform.position;
        PlaceCharacter(_chara, _offset);
    }

    public void SetEvent(MainCharacter _chara, Vector3 _offset)
    {
        ChemistEventPlayer.Instance.SetChairEvent(this, transform.position);
        lastStandPosition = _chara.transform.position;
        PlaceCharacter(_chara, _offset);
    }

    public void Reset(MainCharacter _chara)
    {
        // Null clears whoever sits here, which is how BenchObject.ClearAllCharacter uses it. Any
        // other character frees the seat only if it is the current occupant.
        if (_chara == null || character == _chara)
        {
            character = null;
        }
    }

    public bool IsSeatable(MainCharacter _chara)
    {
        return character == null || character == _chara;
    }

    private void PlaceCharacter(MainCharacter _chara, Vector3 _offset)
    {
        Vector3 _sitPosition = transform.position + sitOffset;
        // Example: a chair at (100, 50, 0) with sitOffset (0, 10, 0) and _offset (2, 0, 0) puts
        // the character at (98, 60, -0.1). The z value is always 0.1 below the chair's.
        _chara.transform.position = new Vector3(_sitPosition.x - _offset.x, _sitPosition.y - _offset.y, _sitPosition.z - 0.1f);
        _chara.SetDirection(sitDirection);
    }

    #region Interface Implementations
    public void Interact(MainCharacter chara)
    {
        if (IsSeatable(chara))
        {
            chara.Sit(this);
        }
    }

    public void SelectInteractible(bool selected)
    {
    }

    public bool IsInteractable()
    {
        // IsSeatable accepts the current occupant, but this returns false whenever anyone sits
        // here.
        return character == null;
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return name;
    }
    #endregion

    public MainCharacter Character { get { return character; } }
    public bool IsEmpty { get { return character == null; } }
    public GlobalEnum.Direction GetSitDirection { get { return sitDirection; } }
    public Vector3 GetLastStandPosition { get { return lastStandPosition; } }
    public Vector3 GetNPCWaitPosition { get { return transform.position + npcWaitOffset; } }
}
