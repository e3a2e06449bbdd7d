/*
 * Row button for journal lists that switches between an active and an inactive child object and
 * shows a new-content marker. On hover it slides 5 units right of a position captured by
 * AssignButtonListPosition, and it slides back when the cursor leaves. Layouts set listID and call
 * AssignButtonListPosition after building rows, and the owning UI attaches OnButtonExecuted and
 * OnButtonHovered.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class JournalListButton : ChemistCustomButton, IPointerDownHandler
{
    const float BUTTON_ACTIVE_OFFSET = 5;
    [HideInInspector] public int listID;

    [SerializeField] GameObject activeList = null;
    [SerializeField] GameObject inactiveList = null;

    [SerializeField] TextMeshProUGUI inactiveText = null;
    [SerializeField] protected GameObject newNotification = null;

    //temp
    Vector3 defaultPosition;
    Vector3 activePosition;
    bool temp;

    public TextMeshProUGUI buttonTxt;

    public void AssignButtonListPosition()
    {
        // Only the first call captures the resting position; later calls reuse it, so a refresh
        // while the button is shifted does not store the shifted spot as its rest.
        if (!temp)
        {
            defaultPosition = transform.localPosition;
            temp = true;
        }
        activePosition = defaultPosition;
        activePosition.x = defaultPosition.x + BUTTON_ACTIVE_OFFSET;
    }

    public virtual void SetActiveList()
    {
        activeList.SetActive(true);
        inactiveList.SetActive(false);
    }

    public virtual void SetInactiveList(string _inactiveText = "")
    {
        activeList.SetActive(false);
        inactiveList.SetActive(true);
        inactiveText.text = _inactiveText;
        // An inactive row, such as a category header, is also marked as not active for button
        // handling.
        _buttonActive = false;
    }

    public override void OnCursorIn(bool withSFX = true)
    {
        base.OnCursorIn(withSFX);
        transform.localPosition = activePosition;
    }

    public override void OnCursorLeave()
    {
        base.OnCursorLeave();
        transform.localPosition = defaultPosition;
    }

    public bool isNew
    {
        set { newNotification.SetActive(value); }
    }

    public virtual bool newContent
    {
        get => true;
    }

    void OnMouseDown()
    {
        OnButtonExecuted(this, System.EventArgs.Empty);
        Debug.Log("USE MOUSE!");
    }

    void OnMouseEnter()
    {
        OnCursorIn(true);
        Debug.Log("USE MOUSE!");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("PAKAI POINTER");
    }
}
