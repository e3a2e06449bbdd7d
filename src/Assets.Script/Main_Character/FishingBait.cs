/*
 * Moves the bait on each MOVEUPDATE call: confirm or the left mouse button pulls it left, up or
 * down moves it vertically, and the current spot's limitLineY bounds its height. Both speeds are
 * scaled by Time.deltaTime, so they are units per second.
 */
using UnityEngine;

public class FishingBait : MonoBehaviour
{
    [SerializeField] private float reelSpeed = 60f;
    [SerializeField] private float verticalSpeed = 30f;

    public void Init()
    {
        Show(false);
    }

    public void Show(bool _show)
    {
        gameObject.SetActive(_show);
    }

    public void MOVEUPDATE(ControllerActions _controller)
    {
        Vector3 pos = transform.position;

        if (_controller.CONFIRM_BUTTON.IsPressed || Input.GetKey(KeyCode.Mouse0))
            pos.x -= reelSpeed * Time.deltaTime;

        if (_controller.Up.IsPressed)
            pos.y += verticalSpeed * Time.deltaTime;
        else if (_controller.Down.IsPressed)
            pos.y -= verticalSpeed * Time.deltaTime;

        FishingSpot spot = FishingController.Instance.CurrentSpot;
        if (spot != null)
            pos.y = Mathf.Clamp(pos.y, spot.limitLineY.y, spot.limitLineY.x);

        transform.position = pos;
    }
}
