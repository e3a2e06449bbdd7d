using UnityEngine;
using TMPro;

public class ChemistLegendButton : MonoBehaviour {
  private const float ICON_WIDTH = 16.0f;
  private const float GAP_WIDTH = 6.0f;
  private const string LEGEND_TERM_PREFIX = "UI/UI_LEGEND_";

  [SerializeField]
  private tk2dBaseSprite legendIcon;
  [SerializeField]
  private TextMeshProUGUI legendText;

  private ControllerEnum.LegendID legendID;

  /// <summary>
  /// Set the button icon of the current device and the action text of the legend.
  /// </summary>
  /// <param name="_legendID">Legend ID.</param>
  public void Set (ControllerEnum.LegendID _legendID) {
    this.legendID = _legendID;
    this.gameObject.SetActive (true);
    this.legendIcon.SetSprite (ControllerManager.GET_CONTROLLER_SPRITE_BY_LEGEND_ID (_legendID));
    this.OnLanguageChange ();
  }

  /// <summary>
  /// To hide the legend.
  /// </summary>
  public void Hide () {
    this.gameObject.SetActive (false);
  }

  /// <summary>
  /// Called when languange change.
  /// </summary>
  public void OnLanguageChange () {
    this.legendText.text = FungsiJagat.GetLocalizeText (LEGEND_TERM_PREFIX + this.legendID.ToString ());
  }

  /// <summary>
  /// Gets the width of the legend, icon and text.
  /// </summary>
  public float GetWidth { get { return ICON_WIDTH + this.legendText.preferredWidth + GAP_WIDTH; } }
}
