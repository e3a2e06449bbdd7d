/*
 * Shows an integer counter with a second text that draws leading zeros, plus a frame-driven state
 * machine that steps the shown number toward a target total while a second text counts down the
 * amount still to come. UpdateValue sets the target and shows it at once; the animated path only
 * runs while isActive is true and the owner calls ChemistNumberUIUpdate each frame. When the
 * target is reached, the counter clamps to it, clears isActive and hides the remainder text and
 * the arrow. DELAY waits 0.2 seconds and then switches to the state stored in nextStateAfterDelay.
 */
using UnityEngine;
using TMPro;

public class ChemistUpdateableNumberUI : MonoBehaviour {
  [SerializeField]
  private TextMeshProUGUI numberText;
  [SerializeField]
  private TextMeshProUGUI backNumberText;
  [SerializeField]
  private TextMeshProUGUI numberUpdateText;
  [SerializeField]
  private tk2dSprite arrowSprite;

  [SerializeField]
  private int digitLength;

  private enum NumberUIState {
    NONE,
    DELAY,
    NUMBER_INCREASE,
    NUMBER_DECREASE,
  }

  private const float DELAY_LENGTH = 0.2f;
  private NumberUIState animationState;
  private NumberUIState nextStateAfterDelay;
  private int currentNumber;
  /// <summary>
  /// totalNumber is the target value; currentNumber is the value shown while stepping toward it.
  /// </summary>
  private int totalNumber;
  private int numberReceive;
  private int numberModify;

  private float timeElapsed;

  public System.EventHandler OnTimeOut;
  public bool isActive;

  private void Awake () {
    this.totalNumber = 0;
    this.currentNumber = 0;
    this.numberText.text = this.currentNumber.ToString ();
    this.SetBackNumberText ();
  }

  public void Load () {

  }

  public void ChemistNumberUIUpdate () {
    if (!this.isActive) return;
    // Scaled delta time is used, so the delay stalls while the time scale is 0.
    this.timeElapsed += Time.deltaTime;
    switch (this.animationState) {
      case NumberUIState.NONE:
        break;
      case NumberUIState.DELAY:
        if (this.timeElapsed >= DELAY_LENGTH) {
          this.timeElapsed = 0.0f;
          animationState = nextStateAfterDelay;
        }
        break;
      case NumberUIState.NUMBER_INCREASE:
        // Each frame adds the rounded step, and numberReceive drops by the step's absolute value,
        // so it tracks how much is still to come.
        this.currentNumber += Mathf.RoundToInt(this.numberModify);
        this.numberReceive -= Mathf.Abs(Mathf.RoundToInt(this.numberModify));
        // The check also catches overshoot. For example, with current 90, total 100 and a step of
        // 4, the shown values are 94 and 98, then 102, which is clamped to 100 and ends the
        // animation.
        if (this.totalNumber - this.currentNumber <= 0) {
          this.isActive = false;
          this.currentNumber = this.totalNumber;
          this.numberReceive = 0;
          this.animationState = NumberUIState.NONE;
          this.numberUpdateText.gameObject.SetActive (false);
          this.arrowSprite.gameObject.SetActive (false);
        }
        numberText.text = this.currentNumber.ToString ();
        this.numberUpdateText.text = this.numberReceive.ToString ();
        this.SetBackNumberText ();

        break;
      case NumberUIState.NUMBER_DECREASE:
        this.currentNumber += Mathf.RoundToInt(this.numberModify);
        this.numberReceive -= Mathf.Abs(Mathf.RoundToInt(this.numberModify));
        // This state ends once the value reaches or falls below the target; it moves downward only
        // when the step is negative.
        if (this.currentNumber - this.totalNumber <= 0) {
          this.isActive = false;
          this.currentNumber = this.totalNumber;
          this.numberReceive = 0;
          this.animationState = NumberUIState.NONE;
          this.numberUpdateText.gameObject.SetActive (false);
          this.arrowSprite.gameObject.SetActive (false);
        }
        numberText.text = this.currentNumber.ToString ();
        this.numberUpdateText.text = this.numberReceive.ToString ();
        this.SetBackNumberText ();
        break;
    }
  }

  public void UpdateValue (int _value) {
    // Only the text and the target change here; currentNumber and the animation state are left
    // untouched.
    this.numberText.text = _value.ToString ();
    this.totalNumber = _value;
    this.SetBackNumberText ();
  }

  public void Addvalue (int _value) {
  }

  /// <summary>
  /// Writes one zero for each digit that the target lacks compared with digitLength. With
  /// digitLength 6 and a total of 345, three characters give "000". A total with at least
  /// digitLength characters gives an empty string, and a minus sign counts as a character.
  /// </summary>
  private void SetBackNumberText () {
    this.backNumberText.text = "";
    int len = this.totalNumber.ToString ().Length;
    for (int i = this.digitLength - len, j = 0; i > j; i -= 1) {
      this.backNumberText.text += "0";
    }
  }
}
