/*
 * Custom chemist screen that hides its result info panel both at initialisation and on every call,
 * ignores the X button, and leaves the circle button to the base class.
 */
using UnityEngine;

public class CommunityServiceUI : ChemistCustomUI {
  private ChemistButtonLayoutData confirmationLayout;
  [SerializeField]
  private CommunityServiceResultInfo communityServiceResultInfo;

  public override void InitChemistCustomUI () {
    base.InitChemistCustomUI ();
    this.communityServiceResultInfo.Hide ();
  }

  public override void Call (bool _pause = true) {
    base.Call (_pause);
    this.communityServiceResultInfo.Hide ();
  }

  public override void OnXButtonPress () { }

  public override void OnCircleButtonPress () {
    base.OnCircleButtonPress ();
  }
}
