/*
 * Shows one answer slot with separate lights for correct and wrong. Show and Hide both switch the
 * lights off, and Correct and Wrong each light one and clear the other.
 */
using UnityEngine;

public class MemoryAnswer : MonoBehaviour
{
    [SerializeField] private GameObject correctLight;
    [SerializeField] private GameObject wrongLight;

    public void Show()
    {
        gameObject.SetActive(true);
        correctLight.SetActive(false);
        wrongLight.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        correctLight.SetActive(false);
        wrongLight.SetActive(false);
    }

    public void Correct()
    {
        correctLight.SetActive(true);
        wrongLight.SetActive(false);
    }

    public void Wrong()
    {
        correctLight.SetActive(false);
        wrongLight.SetActive(true);
    }
}
