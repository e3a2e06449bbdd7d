/*
 * Plays an entry transition on a UI hierarchy: it drops the object to world y = -500, tweens it
 * back up to y = 0 with an overshooting ease, and fades every child sprite, text and image from
 * transparent to opaque over the same serialized duration. Both tweens ignore the time scale, so
 * they run while the game is paused, and the callback passed to Play fires when the fade
 * completes.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ChemistUITransition : MonoBehaviour {
  [SerializeField]
  private float stateLength;

  private UnityEngine.Color color;

  private tk2dBaseSprite[] tk2dSpriteAr;
  private SpriteRenderer[] spriteAr;
  private TextMeshProUGUI[] textAr;
  private Image[] imageAr;
  /// <summary>
  /// MaskableGraphic is the base class of both Image and TextMeshProUGUI, so those components land
  /// in this array too and get the same alpha written twice per step.
  /// </summary>
  private MaskableGraphic[] nativeImageList;

  public void Play (System.Action _func) {
    Vector3 origin = this.transform.position;
    origin.y = -500f;
    this.transform.position = origin;

    // Components are collected again on every Play; children that are inactive at that moment are
    // left out, because GetComponentsInChildren skips them by default.
    tk2dSpriteAr = GetComponentsInChildren<tk2dBaseSprite> ();
    spriteAr = GetComponentsInChildren<SpriteRenderer> ();
    textAr = GetComponentsInChildren<TextMeshProUGUI> ();
    imageAr = GetComponentsInChildren<Image> ();
    nativeImageList = GetComponentsInChildren<MaskableGraphic> ();

    // Zero alpha is applied before the first tween update so nothing shows at full opacity during
    // the first frame.
    SetAlpha (0.0f);
    LeanTween.moveY (this.gameObject, 0, stateLength).setIgnoreTimeScale (true).setEase (LeanTweenType.easeOutBack);
    LeanTween.value (this.gameObject, 0.0f, 1.0f, stateLength).setIgnoreTimeScale (true).setOnUpdate ((float val) => {
      SetAlpha (val);
    }).setEase (LeanTweenType.linear).setOnComplete (_func);
  }

  private void SetAlpha (float _a) {
    foreach (tk2dBaseSprite sprite in tk2dSpriteAr) {
      // Null checks skip components destroyed while the fade is still running.
      if (sprite != null) {
        color = sprite.color;
        color.a = _a;
        sprite.color = color;
      }
    }

    foreach (var sprite in spriteAr) {
      if (sprite != null) {
        color = sprite.color;
        color.a = _a;
        sprite.color = color;
      }
    }

    foreach (var text in textAr) {
      if (text != null) {
        color = text.color;
        color.a = _a;
        text.color = color;
      }
    }

    foreach (var image in imageAr) {
      if (image != null) {
        color = image.color;
        color.a = _a;
        image.color = color;
      }
    }

    foreach (var nativeImage in nativeImageList) {
      if (nativeImage != null) {
        color = nativeImage.color;
        color.a = _a;
        nativeImage.color = color;
      }
    }
  }
}
