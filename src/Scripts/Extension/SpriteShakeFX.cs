/*
 * Jitters the object's local position around the spot where shaking began. SetShake restarts the
 * timer, and it captures the start position only when idle, so re-arming mid-shake never stores a
 * jittered position. Shake must be called every frame by its owner. Once shakeDuration has
 * elapsed, it calls Stop to restore the start position and then raises OnShakeComplete.
 */
using System;
using UnityEngine;

public class SpriteShakeFX : MonoBehaviour
{
    [SerializeField] private float shakeDuration = 1f;
    [SerializeField] private Vector2 shakeAmount = new Vector2(1f, 1f);

    public EventHandler OnShakeComplete;

    private Vector3 startPosition;
    private float timeElapsed;
    private bool isActive;

    public void SetShake()
    {
        if (!isActive)
        {
            startPosition = transform.localPosition;
        }

        timeElapsed = 0f;
        isActive = true;
    }

    public void Shake()
    {
        if (!isActive)
        {
            return;
        }

        timeElapsed += Time.deltaTime;
        if (timeElapsed >= shakeDuration)
        {
            Stop();
            if (OnShakeComplete != null)
            {
                OnShakeComplete(this, EventArgs.Empty);
            }
            return;
        }

        // Each frame draws fresh offsets within plus or minus shakeAmount, leaving z unchanged.
        float _x = UnityEngine.Random.Range(-shakeAmount.x, shakeAmount.x);
        float _y = UnityEngine.Random.Range(-shakeAmount.y, shakeAmount.y);
        transform.localPosition = new Vector3(startPosition.x + _x, startPosition.y + _y, startPosition.z);
    }

    public void Stop()
    {
        if (isActive)
        {
            transform.localPosition = startPosition;
        }

        isActive = false;
        timeElapsed = 0f;
    }

    public bool IsActive { get { return isActive; } }
}
