using UnityEngine;

//Throwing power of the fishing rod : the bar goes up and down until it is triggered
public class PowerBar : MonoBehaviour
{
    [SerializeField] private tk2dSlicedSprite powerFill;
    [SerializeField] private float fillMaxWidth = 50f;
    [SerializeField] private float cycleSpeed = 1.5f;//full bar per second

    private float power;
    private float direction = 1f;
    private bool isMoving;

    private void Update()
    {
        if (!isMoving) return;

        power += direction * cycleSpeed * Time.deltaTime;
        if (power >= 1f)
        {
            power = 1f;
            direction = -1f;
        }
        else if (power <= 0f)
        {
            power = 0f;
            direction = 1f;
        }

        RefreshFill();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Reset();
    }

    public void Hide()
    {
        isMoving = false;
        gameObject.SetActive(false);
    }

    //Stop the bar, POWER keeps the value
    public void Trigger()
    {
        isMoving = false;
    }

    public void Reset()
    {
        power = 0f;
        direction = 1f;
        isMoving = true;
        RefreshFill();
    }

    private void RefreshFill()
    {
        Vector2 _dimension = powerFill.dimensions;
        _dimension.x = fillMaxWidth * power;
        powerFill.dimensions = _dimension;
    }

    public float POWER { get { return power; } }
}
