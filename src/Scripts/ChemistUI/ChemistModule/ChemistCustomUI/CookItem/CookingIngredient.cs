/*
 * Animates one ingredient falling into the pan. Set shows the given sprite fully transparent at a
 * random spot above the pan, fades it in after the given delay, and then over 0.5 seconds spins it
 * while easing it to local x -5 and y END_Y. It then raises OnIngredientAnimComplete and hides
 * itself. Hide cancels the tweens bound to this object and deactivates it.
 */
using UnityEngine;

public class CookingIngredient : MonoBehaviour {
  private enum IngredientState {
    NONE,
    DELAY,
    MOVE,
  }

  /// <summary>
  /// Random spawn height range above the pan, and the height where the fall ends.
  /// </summary>
  private const float MIN_Y = 100.0f;
  private const float MAX_Y = 120.0f;
  private const float END_Y = 10.0f;

  /// <summary>
  /// Random spawn x range.
  /// </summary>
  private const float PAN_MIN_WIDTH = 35.0f;
  private const float PAN_MAX_WIDTH = 50.0f;

  [SerializeField]
  private float minX;
  [SerializeField]
  private float maxX;
  [SerializeField]
  private float minY;
  [SerializeField]
  private float maxY;

  private IngredientState ingredientState;

  [SerializeField]
  private tk2dSprite ingredientIcon;

  public System.EventHandler OnIngredientAnimComplete;

  // Audio SFX
  [SerializeField]
  private AudioEnum.SFXID ingredientInSFX;

  private void Awake () { }

  /// <summary>
  /// Shows the ingredient and drops it into the pan.
  /// </summary>
  /// <param name="_ingredientID">Sprite name of the ingredient.</param>
  /// <param name="_delay">Delay before the fade-in starts.</param>
  /// <param name="_r">Rotation speed.</param>
  public void Set (string _ingredientID, float _delay = 0.0f, float _r = 0.0f) {
    this.gameObject.SetActive (true);
    this.ingredientIcon.SetSprite (_ingredientID);

    // This local colour is captured by the fade lambda, so the fade keeps the sprite's RGB and
    // only changes alpha.
    Color ingredientIconColor = this.ingredientIcon.color;
    ingredientIconColor.a = 0.0f;
    this.ingredientIcon.color = ingredientIconColor;

    Vector3 origin = StaticParameter.VECTOR_ZERO;
    origin.x = UnityEngine.Random.Range (PAN_MIN_WIDTH, PAN_MAX_WIDTH);
    origin.y = UnityEngine.Random.Range (MIN_Y, MAX_Y);
    this.transform.localPosition = origin;

    LeanTween.value (0.0f, 1.0f, 0.2f).setDelay (_delay).setOnUpdate ((_a) => {
      ingredientIconColor.a = _a;
      this.ingredientIcon.color = ingredientIconColor;
    }).setOnComplete (() => {
      // Each update of this 0.5 s tween adds a fixed 5 degrees, so the spin depends on frame rate;
      // about 30 updates at 60 fps gives roughly 150 degrees.
      LeanTween.value (0.0f, 1.0f, 0.5f).setOnUpdate ((_rotateSpeed) => {
        this.transform.Rotate (0, 0, 5.0f);
      });
      LeanTween.moveLocalX (this.gameObject, -5.0f, 0.5f).setEase (LeanTweenType.easeInQuad);
      LeanTween.moveLocalY (this.gameObject, END_Y, 0.5f).setEase (LeanTweenType.easeInQuad).setOnComplete (() => {
        // The event is raised before Hide, so CookingAnim counts the ingredient while the object
        // is still active.
        if (this.OnIngredientAnimComplete != null) this.OnIngredientAnimComplete (this, System.EventArgs.Empty);
        this.Hide ();
      });
    });
  }

  public void Hide () {
    // Cancelling first stops a pending fade or move from an earlier Set from finishing and raising
    // the event again after the ingredient is hidden.
    LeanTween.cancel (this.gameObject);
    this.gameObject.SetActive (false);
  }
}
