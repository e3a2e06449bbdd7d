/*
 * Fades a set of sliced vignette sprites from maxAlpha down to zero over durationBlinking seconds,
 * using scaled time while isActive is set and the owner calls the update each frame. Init clears
 * the alpha and stops any fade.
 */
using UnityEngine;

public class ChemistVignetteUI : MonoBehaviour {
  [SerializeField]
  private float maxAlpha;
  [SerializeField]
  private float durationBlinking;
  [SerializeField]
  private tk2dSlicedSprite[] vignettes;

  private bool isActive;
  private float t;
  private Color tempColor;

  public void Init () {
    this.isActive = false;
    this.t = 0.0f;
    this.SetAlphaVignette (0.0f);
  }

  public void ShowVignette () {
  }

  public void ChemistVignetteUIUpdate () {
    if (!this.isActive) return;
    this.t += Time.deltaTime;
    // Lerp clamps its factor, so the alpha bottoms out at 0. With maxAlpha 0.6 and a duration of
    // 0.5, the alpha at t = 0.25 is 0.3.
    float alpha = Mathf.Lerp (this.maxAlpha, 0.0f, this.t / this.durationBlinking);
    this.SetAlphaVignette (alpha);
    if (this.t > this.durationBlinking) {
      this.t = 0.0f;
      this.SetAlphaVignette (0.0f);
      this.isActive = false;
    }
  }

  private void SetAlphaVignette (float _alpha) {
    for (int i = 0; i < this.vignettes.Length; i += 1) {
      this.tempColor = this.vignettes[i].color;
      this.tempColor.a = _alpha;
      this.vignettes[i].color = this.tempColor;
    }
  }
}
