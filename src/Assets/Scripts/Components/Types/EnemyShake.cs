/*
 * Shakes a target transform and its overlay along a diagonal sine path around a rest position
 * captured in Init, with optional linear ramping of speed and amplitude. ShakeActived configures
 * the shake and toggles it by activating this object, which also starts or stops Update. Reset
 * returns both transforms to rest. Init must run first so startingPos holds the rest position.
 */
using UnityEngine;

public class EnemyShake : MonoBehaviour
{
    public Transform target;
    public Transform overlay;
	
	bool isActive;
	float speed; 
    float amount;

    bool useVelocity;
    float durVelocity;

    float speedEnd;
    float amountEnd;

    float curSpeed;
    float curAmount;
    float t;

    Vector3 startingPos;
    Enemy enemy;

    public bool dummyActive = false;
    public float dummySpeed = 0;
    public float dummyAmount = 0;

    public void Init(Enemy enemy)
    {
        this.enemy = enemy;
        // Taken from this object's own local position and applied to target and overlay.
        startingPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }
    [ContextMenu("geter dong")]
    void test()
    {
        ShakeActived(dummyActive, dummySpeed, dummyAmount);
    }
	public void ShakeActived(bool _isActive, float _speed = 0f, float _amount = 0f, bool _useVelocity = false, float _durVelocity = 0f, float _speedEnd = 0f, float _amountEnd = 0f)
	{
		isActive = _isActive;
		speed = _speed;
		amount = _amount;
        useVelocity = _useVelocity;
        durVelocity = _durVelocity;
        speedEnd = _speedEnd;
        amountEnd = _amountEnd;

        curSpeed = speed;
        curAmount = amount;
        t = 0;

        // Turning the shake off snaps both transforms back to rest; the overlay keeps its z-2
        // offset.
        if (!isActive)
        {
            target.transform.localPosition = new Vector3(startingPos.x, startingPos.y, startingPos.z);
            overlay.transform.localPosition = new Vector3(startingPos.x, startingPos.y, startingPos.z-2);
        }
		gameObject.SetActive(isActive);
	}

    void Update()
    {
        if (useVelocity)
        {
            t += Time.deltaTime;
            // Mathf.Lerp clamps t/durVelocity to [0, 1], so after durVelocity seconds the end
            // values hold.
            curSpeed = Mathf.Lerp(speed, speedEnd, t/durVelocity);
            curAmount = Mathf.Lerp(amount, amountEnd, t/durVelocity);
        }
        // The same sine offset on x and y moves along a diagonal; speed 10 and amount 0.1 give an
        // offset of ±0.1 with a period of about 0.63 seconds.
        target.transform.localPosition = new Vector3(startingPos.x + Mathf.Sin(Time.time * curSpeed) * curAmount,
                                            startingPos.y + Mathf.Sin(Time.time * curSpeed) * curAmount,
                                            startingPos.z);

        overlay.transform.localPosition = new Vector3(startingPos.x + Mathf.Sin(Time.time * curSpeed) * curAmount,
                                            startingPos.y + Mathf.Sin(Time.time * curSpeed) * curAmount,
                                            startingPos.z-2);
    }

    public void Reset()
    {
        target.transform.localPosition = new Vector3(startingPos.x, startingPos.y, startingPos.z);
        overlay.transform.localPosition = new Vector3(startingPos.x, startingPos.y, startingPos.z-2);
        gameObject.SetActive(false);
    }
}
