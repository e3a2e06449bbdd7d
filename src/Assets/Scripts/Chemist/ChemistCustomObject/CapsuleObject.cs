/*
 * A collectible capsule whose collected state lives in ChemistObjectManager.capsuleDict, keyed by
 * the enum parsed from capsuleID, with true meaning collected. Start and the manager's OnLoad
 * event both copy that state into the object: a collected capsule shows objectAfter, loses its
 * collider and refuses interaction. When the player interacts, the capsule is marked collected,
 * control is locked for a 0.2 second tween, and then the note UI opens. Closing the note adds the
 * note item to the inventory if it is not already held.
 */
using System;
using UnityEngine;

public class CapsuleObject : ChemistCustomObject, IInteractiveObject
{

    public GameObject objectBefore;
    public GameObject objectAfter;
    [SerializeField] private GameObject extraInfo;

    [SerializeField] private InteractionEnum.InteractionID interactionID;

    [HideInInspector] public string capsuleID;
    [HideInInspector] public string noteID;
    /// <summary>
    /// True only while the capsule can still be collected; it is always set to the negation of the
    /// stored state.
    /// </summary>
    bool isInteract = false;

    Collider2D collider;

    [SerializeField] AudioEnum.SFXID notePickUpSFX;

    #region INITIALIZATION

    void Awake()
    {
        this.collider = GetComponent<Collider2D>();
        ChemistObjectManager.OnLoad += Load;
    }

    private void OnDestroy()
    {

        ChemistObjectManager.OnLoad -= Load;

    }
    void Load()
    {
        // On load, a capsule with no dictionary entry keeps its current state, whereas Start
        // treats a missing entry as not collected.
        if (ChemistObjectManager.capsuleDict.ContainsKey(GetCapsuleID))
        {
            isInteract = !ChemistObjectManager.capsuleDict[GetCapsuleID];
            CheckState(ChemistObjectManager.capsuleDict[GetCapsuleID]);
        }
    }

    void Start()
    {
        bool capsuleState = false;

        if (ChemistObjectManager.capsuleDict.ContainsKey(GetCapsuleID))
        {
            capsuleState = ChemistObjectManager.capsuleDict[GetCapsuleID];
        }

        isInteract = !capsuleState;
        CheckState(capsuleState);
        SetObjectDepth();
    }

    public void CheckState(bool isUnlocked)
    {
        objectBefore.SetActive(!isUnlocked);
        objectAfter.SetActive(isUnlocked);

        collider.enabled = !isUnlocked;
    }

    protected virtual void GetCapsule()
    {
        isInteract = false;
        ChemistObjectManager.capsuleDict[GetCapsuleID] = true;
        CheckState(true);

        // Player input stays off until the tween completes, so nothing can be done between the
        // pickup and the note appearing.
        ControllerManager.CONTROL_ACTIVE = false;
        Chemist_SFX.PLAY_SFX_UI(notePickUpSFX);
        LeanTween.value(0, 1, .2f)
                .setOnComplete(() =>
                {
                    ControllerManager.CONTROL_ACTIVE = true;
                    string s = capsuleID.ToString();
                    // The page index is the last character of capsuleID read as a digit, minus
                    // one: an ID ending in '3' opens index 2. A last character that is not a digit
                    // makes int.Parse throw.
                    int index = int.Parse(s.Substring(s.Length - 1));

                    NoteUI ui = UIManager.NOTE_UI;
                    ui.Call(GetNoteID, (index - 1));
                    // OnNoteReadComplete is attached as the note UI's OnRemove handler; subclasses
                    // extend what happens there by overriding that virtual method.
                    ui.OnRemove = OnNoteReadComplete;
                });
    }

    protected virtual void OnNoteReadComplete(object s, EventArgs e)
    {
        // The note is granted only when the inventory lookup reports EMPTY, so reading the same
        // note again adds no duplicate.
        if (PlayerData.GetItemDataFromInventory(GetNoteID).itemID == ItemEnum.ItemID.EMPTY)
        {
            ItemData newItem = new ItemData();
            newItem.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(GetNoteID));
            PlayerData.AddItem(newItem);
        }
    }

    #endregion

    #region  INTERACTION

    public void Interact(MainCharacter chara)
    {
        if (chara is PlayerCharacter && isInteract)
        {
            GetCapsule();
        }
    }

    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(true);
            }
        }
        else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }
        }
    }
    #endregion

    public override void OnTriggerEnter()
    {

    }

    public override void OnTriggerExit()
    {

    }

    public bool IsInteractable()
    {
        return isInteract;
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return this.name;
    }

    private GlobalEnum.CapsuleID GetCapsuleID
    {
        get
        {
            GlobalEnum.CapsuleID tempCapsule;
            // An empty or unparseable capsuleID maps to NONE, which is then used as the dictionary
            // key.
            if (!Enum.TryParse(capsuleID, out tempCapsule)) { return GlobalEnum.CapsuleID.NONE; }
            return tempCapsule;
        }
        set
        {
            capsuleID = value.ToString();
        }
    }
    private ItemEnum.ItemID GetNoteID
    {
        get
        {
            ItemEnum.ItemID tempCapsule;
            if (!Enum.TryParse(noteID, out tempCapsule)) { return ItemEnum.ItemID.EMPTY; }
            return tempCapsule;
        }
        set
        {
            noteID = value.ToString();
        }
    }
}
