/*
 * Slides a train body from a start position to an arrive position over arriveDuration with
 * ease-out. isPlaying blocks a second Play until the tween completes or the train is reset or
 * hidden.
 */
using UnityEngine;

public class OpeningTrain : MonoBehaviour
{
    [SerializeField] private Transform trainBody;
    [SerializeField] private Vector3 startPosition;
    [SerializeField] private Vector3 arrivePosition;
    [SerializeField] private float arriveDuration = 3f;

    private bool isPlaying;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Cancelling this object's tweens stops a running slide, so it cannot move the body after
        // the train is hidden.
        LeanTween.cancel(gameObject);
        isPlaying = false;
        gameObject.SetActive(false);
    }

    public void ResetTrain()
    {
        LeanTween.cancel(gameObject);
        isPlaying = false;
        trainBody.localPosition = startPosition;
    }

    public void Play()
    {
        if (isPlaying)
            return;

        Show();
        isPlaying = true;
        trainBody.localPosition = startPosition;
        LeanTween.value(gameObject, 0f, 1f, arriveDuration).setEaseOutQuad().setOnUpdate((float _t) =>
        {
            trainBody.localPosition = Vector3.Lerp(startPosition, arrivePosition, _t);
        }).setOnComplete(() =>
        {
            isPlaying = false;
        });
    }
}
