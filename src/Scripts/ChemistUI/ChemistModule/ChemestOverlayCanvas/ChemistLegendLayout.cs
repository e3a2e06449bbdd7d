using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Collections.Generic;

/// <summary>
/// Lays out the control legend as a row of buttons built once in Init. A Set list may hold at most
/// LEGEND_BUTTON_COUNT entries, because each entry is matched by index to a pre-built button.
/// </summary>
public class ChemistLegendLayout : MonoBehaviour {
  private const float MIN_WIDTH = 150.0f;
  private const int LEGEND_BUTTON_COUNT = 5;
  [SerializeField]
  private tk2dSlicedSprite legendBackground;
  [SerializeField]
  private Transform legendButtonContainer;
  [SerializeField]
  private ChemistLegendButton legendButtonPrefab;

  private readonly Vector3 LEGEND_BUTTON_START_POSITION = new Vector3 (10, 10, 0.0f);

  private List<ControllerEnum.LegendID> legendIDList;
  private List<ChemistLegendButton> legendButtonList;
  private bool _allowedToShow;

  /// <summary>
  /// This initialize all the labels for control legend.
  /// </summary>
  public void Init () {
    ControllerManager.OnDeviceChange += new System.EventHandler (this.OnDeviceChange);
    this.legendButtonList = new List<ChemistLegendButton> ();
    // Buttons are created once, and later Set calls reuse them. Entries past the list count stay
    // hidden.
    for (int i = 0; i < LEGEND_BUTTON_COUNT; i += 1) {
      ChemistLegendButton btn = Instantiate (legendButtonPrefab, this.legendButtonContainer);
      this.legendButtonList.Add (btn);
    }
    I2.Loc.LocalizationManager.OnLocalizeEvent += this.OnLanguageChange;
    // Starts hidden. Only Refresh shows it again, and only when allowedToShow is true and the list
    // is non-empty.
    this.gameObject.SetActive (false);
  }

  private void OnDestroy () {
    ControllerManager.OnDeviceChange -= this.OnDeviceChange;
    I2.Loc.LocalizationManager.OnLocalizeEvent -= this.OnLanguageChange;
  }

  /// <summary>
  /// To set the data for the control legend.
  /// </summary>
  /// <param name="_legendIDList">Legend ID list.</param>
  public void Set (List<ControllerEnum.LegendID> _legendIDList) {
    this.legendIDList = _legendIDList;
    this.Refresh ();
  }

  /// <summary>
  /// To hide the control legend.
  /// </summary>
  public void Hide () {
    this.gameObject.SetActive (false);
    for (int i = 0; i < this.legendButtonList.Count; i += 1) {
      this.legendButtonList[i].Hide ();
    }
  }

  /// <summary>
  /// Called when device change.
  /// </summary>
  /// <param name="s">Sender.</param>
  /// <param name="e">Event arguments.</param>
  private void OnDeviceChange (object s, System.EventArgs e) {
    if (this.legendIDList == null)
      return;
    // This only re-sets each button's content. Positions are not recomputed, so a width change
    // does not shift the buttons after it.
    for (int i = 0; i < this.legendIDList.Count; i += 1) {
      this.legendButtonList[i].Set (this.legendIDList[i]);
    }
  }

  /// <summary>
  /// Called when languange change.
  /// </summary>
  private void OnLanguageChange () {
    if (this.legendIDList == null)
      return;
    for (int i = 0; i < this.legendIDList.Count; i += 1) {
      this.legendButtonList[i].OnLanguageChange ();
    }
  }

  /// <summary>
  /// Refresh this instance.
  /// </summary>
  private void Refresh () {
    // Hiding first keeps buttons left over from a longer previous list hidden. It also leaves the
    // layout off when the new list is null or empty.
    this.Hide ();

    if (this.legendIDList == null)
      return;

    if (this.legendIDList.Count == 0)
      return;

    Vector3 nextPosition = this.LEGEND_BUTTON_START_POSITION;
    for (int i = 0; i < this.legendIDList.Count; i += 1) {
      this.legendButtonList[i].Set (this.legendIDList[i]);
      this.legendButtonList[i].transform.localPosition = nextPosition;
      // Each button starts where the previous one ends. For example, widths 40 and 60 place
      // buttons at x 10, 50 and 110.
      nextPosition.x += this.legendButtonList[i].GetWidth;
    }

    // allowedToShow is read only here, so setting it later takes effect on the next Set.
    if (this._allowedToShow)
      this.gameObject.SetActive (true);

  }

  /// <summary>
  /// Gets or sets a value indicating whether this <see cref="ChemistLegendLayout"/> allowed to show.
  /// </summary>
  /// <value><c>true</c> if allowed to show; otherwise, <c>false</c>.</value>
  public bool allowedToShow { set { this._allowedToShow = value; } }
}
