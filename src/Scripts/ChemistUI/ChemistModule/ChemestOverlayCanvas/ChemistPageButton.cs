/*
 * Gives a page button a short press feedback: Press moves it a few units toward its configured
 * direction and scales it up, and the per-frame update puts it back at its rest position and scale
 * once 0.05 seconds of unscaled time have passed. There is no Unity Update here, so an owner must
 * call ChemistPageButtonUpdate every frame or the button stays in its pressed pose. Hide
 * deactivates the object and makes Press do nothing until Show is called.
 */
using UnityEngine;

public class ChemistPageButton : MonoBehaviour {

  private enum ChemistPageButtonAnimState {
    NONE,
    ON_PRESS,
    RETURN
  }

  private ChemistPageButtonAnimState animationState;

  private float animationSpeed;
  private float scalingSpeed;
  private float timeElapsed;
  private float stateLength;

  /// <summary>
  /// Rest position is read once in Awake; every press ends by snapping back to it, so moving the
  /// transform later is overwritten after the next press.
  /// </summary>
  private Vector3 defaultPosition;
  private Vector3 defaultScale;
  private Vector3 modifyPosition;
  private Vector3 modifyScale;

  private Vector3 destPosition;
  private Vector3 destScale;

  [SerializeField]
  private GlobalEnum.Direction direction;

  private bool isActive = true;

  void Awake () {
    this.defaultPosition = this.transform.localPosition;
    // The rest scale is the shared StaticParameter.VECTOR_ONE rather than the transform's own
    // scale read just below, so the scale authored on the object is not restored after a press.
    this.defaultScale = StaticParameter.VECTOR_ONE;

    this.modifyPosition = this.transform.localPosition;
    this.modifyScale = this.transform.localScale;

    this.destPosition = this.transform.localPosition;
    // The two-argument constructor leaves z at 0, so the pressed scale has zero depth.
    this.destScale = new Vector3 (1.05f, 1.05f);

    // Right and Left shift the pressed pose 2 units on x, Top and Bottom shift it 10 units on y;
    // any other direction leaves destPosition at rest, so a press only scales.
    if (this.direction == GlobalEnum.Direction.Right) {
      this.destPosition.x += 2.0f;
      this.animationSpeed = 30.0f;
    } else if (this.direction == GlobalEnum.Direction.Left) {
      this.destPosition.x -= 2.0f;
      this.animationSpeed = -30.0f;
    } else if (this.direction == GlobalEnum.Direction.Top) {
      this.destPosition.y += 10.0f;
      this.animationSpeed = 100.0f;
    } else if (this.direction == GlobalEnum.Direction.Bottom) {
      this.destPosition.y -= 10.0f;
      this.animationSpeed = -100.0f;
    }

    this.scalingSpeed = 5.0f;

    this.animationState = ChemistPageButtonAnimState.NONE;
    this.timeElapsed = 0.0f;
    // How long the pressed pose is held before the update restores it.
    this.stateLength = 0.05f;
  }

  public void ChemistPageButtonUpdate () {
    switch (this.animationState) {
      case ChemistPageButtonAnimState.NONE:
        break;
      case ChemistPageButtonAnimState.ON_PRESS:
        // Unscaled time keeps the feedback running while the game is paused with a time scale of
        // 0. At 60 fps each frame adds about 0.0167, so the reset happens on the third frame.
        this.timeElapsed += Time.unscaledDeltaTime;
        if (this.timeElapsed >= stateLength) {
          this.animationState = ChemistPageButtonAnimState.NONE;
          this.transform.localPosition = this.defaultPosition;
          this.transform.localScale = this.defaultScale;
          this.timeElapsed = 0.0f;
        }
        break;
    }
  }

  public void Press () {
    // Presses on a hidden button are ignored.
    if (!this.isActive)
      return;
    this.transform.localPosition = destPosition;
    this.transform.localScale = destScale;
    // Resetting the timer means a new press during the held pose extends it by another full 0.05
    // seconds.
    this.timeElapsed = 0.0f;
    this.animationState = ChemistPageButtonAnimState.ON_PRESS;
  }

  /// <summary>
  /// Write-only switch that routes to Show or Hide.
  /// </summary>
  public bool active {
    set {
      if (value) Show ();
      else Hide ();
    }
  }

  public void Show () {
    this.gameObject.SetActive (true);
    this.isActive = true;
  }

  public void Hide () {
    this.gameObject.SetActive (false);
    this.isActive = false;
  }
}
