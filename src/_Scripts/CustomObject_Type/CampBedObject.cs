/*
 * Camp bed whose icons follow its occupant. RefreshBed shows the sick icon only while an NPC is on
 * the bed, hides the cure icon, and hides the countdown when the bed empties; ChangeCureIcon then
 * swaps the sick icon for the cure icon. Each icon is optional and null-checked.
 */
using UnityEngine;

public class CampBedObject : BedObject
{
    [SerializeField] private GameObject countdownContainer;
    [SerializeField] private GameObject sickIcon;
    [SerializeField] private GameObject cureIcon;

    public void ChangeCureIcon()
    {
        if (sickIcon != null)
        {
            sickIcon.SetActive(false);
        }
        if (cureIcon != null)
        {
            cureIcon.SetActive(true);
        }
    }

    protected override void RefreshBed()
    {
        bool _isOccupied = GetNpcOnBed != null;

        if (sickIcon != null)
        {
            sickIcon.SetActive(_isOccupied);
        }
        if (cureIcon != null)
        {
            cureIcon.SetActive(false);
        }
        // The countdown is only ever hidden here; showing it is left to whoever uses
        // CountdownContainer.
        if (countdownContainer != null && !_isOccupied)
        {
            countdownContainer.SetActive(false);
        }
    }

    public GameObject CountdownContainer { get { return countdownContainer; } }
}
