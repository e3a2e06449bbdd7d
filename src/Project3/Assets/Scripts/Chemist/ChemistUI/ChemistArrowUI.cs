/*
 * Makes a UI arrow bob back and forth toward its Inspector-set direction while it is shown. The
 * owner calls ChemistArrowUpdate every frame, and Show and Hide toggle it. All three run Init
 * first, so the resting position is recorded once, on first use.
 */
using UnityEngine;

//Arrow of a scrolling layout, shown when there are more list to the direction
public class ChemistArrowUI : MonoBehaviour
{
    private const float MOVE_DISTANCE = 2f;
    private const float MOVE_SPEED = 6f;

    [SerializeField] private GlobalEnum.Direction direction;

    /// <summary>
    /// Recorded by Init on the first call only. Each offset is added to it fresh, so the movement
    /// never drifts.
    /// </summary>
    private Vector3 defaultPosition;
    private Vector3 modifyPosition;
    private float timeElapsed;
    private bool isInit;

    /// <summary>
    /// Runs lazily instead of in Awake, so the resting position is whatever localPosition is at the
    /// first Show, Hide or update call.
    /// </summary>
    private void Init()
    {
        if (isInit) return;

        isInit = true;
        defaultPosition = transform.localPosition;
    }

    //Move the arrow back and forth to its direction
    public void ChemistArrowUpdate()
    {
        // Hidden arrows skip the update, so their timer does not advance while they are off.
        if (!gameObject.activeSelf) return;

        Init();
        // Unscaled time keeps the arrow moving even when Time.timeScale is 0.
        timeElapsed += Time.unscaledDeltaTime;

        // Taking the absolute sine keeps the offset between 0 and 2 units, always on the arrow's
        // side. Example: at t = 0.1 s, |sin(0.6)| is about 0.565, giving an offset of about 1.13.
        float tempOffset = Mathf.Abs(Mathf.Sin(timeElapsed * MOVE_SPEED)) * MOVE_DISTANCE;
        modifyPosition = defaultPosition;
        switch (direction)
        {
            case GlobalEnum.Direction.Top:
                modifyPosition.y += tempOffset;
                break;
            case GlobalEnum.Direction.Bottom:
                modifyPosition.y -= tempOffset;
                break;
            case GlobalEnum.Direction.Left:
                modifyPosition.x -= tempOffset;
                break;
            case GlobalEnum.Direction.Right:
                modifyPosition.x += tempOffset;
                break;
        }
        transform.localPosition = modifyPosition;
    }

    public void Show()
    {
        Init();
        // Restarting the timer at 0 makes the sine start at 0, so the arrow appears at its resting
        // position.
        timeElapsed = 0f;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        Init();
        // Restores the resting position so the arrow is not left partly moved when it is shown
        // again.
        transform.localPosition = defaultPosition;
        gameObject.SetActive(false);
    }
}
