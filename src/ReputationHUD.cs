/*
 * Shows either the thumbs-up or the thumbs-down object, never both, based on
 * PlayerData.GetTrustLevel. It redraws on every trust-point change event and unsubscribes in
 * OnDestroy, so the static event drops this object.
 */
using System;
using UnityEngine;

public class ReputationHUD : MonoBehaviour
{
    [SerializeField] GameObject thumbsUp;
    [SerializeField] GameObject thumbsDown;

    private void Awake()
    {
        PlayerData.OnTrustPointChange += this.SetReputationHUD;
    }

    private void OnDestroy()
    {
        PlayerData.OnTrustPointChange -= this.SetReputationHUD;
    }

    public void Refresh()
    {
        bool _trust = PlayerData.GetTrustLevel;

        thumbsUp.SetActive(_trust);
        thumbsDown.SetActive(!_trust);
    }

    private void SetReputationHUD(object s, EventArgs e)
    {
        this.Refresh();
    }
}
