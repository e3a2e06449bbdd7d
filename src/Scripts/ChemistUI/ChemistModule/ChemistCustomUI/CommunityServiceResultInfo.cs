/*
 * Deactivates this object's GameObject when Hide is called.
 */
using UnityEngine;

public class CommunityServiceResultInfo : MonoBehaviour {
  public void Hide () {
    this.gameObject.SetActive (false);
  }
}
