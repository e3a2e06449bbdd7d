/*
 * Runs a cooking sequence for one food item. Call slides the panel in from hidePosition, turns the
 * stove knob, and after fixed waits drops one CookingIngredient for each unit of each recipe
 * ingredient. Each ingredient reports back, and when the count of outstanding ingredients reaches
 * zero, the fire and pan animations start. The pan's cook clip end is counted; on the fourth end
 * the fire goes out, smoke and a completion effect play, the food icon appears at frame 5 of that
 * effect, the name banner fades in, and OnCookComplete is raised. Hide resets the position, both
 * counters and the visuals.
 */
using System.Collections.Generic;
using Cynobex.SpritedowAnimator;
using UnityEngine;
using TMPro;

public class CookingAnim : MonoBehaviour {
  private const string PAN_COOK = "UI_ANIM_COOKING_PAN_COOK";
  private const string PAN_IDLE = "UI_ANIM_COOKING_PAN_IDLE";
  private const string FIRE_ON = "UI_ANIM_COOKING_FIRE_ON";
  private const string FIRE_COOK = "UI_ANIM_COOKING_FIRE_COOK";
  private const string FIRE_OFF = "UI_ANIM_COOKING_FIRE_OFF";

  /// <summary>
  /// Number of PAN_COOK clip ends needed before cooking finishes.
  /// </summary>
  private const int COOK_COUNTER_LIMIT = 4;

  [SerializeField]
  private float hidePosition;
  [SerializeField]
  private float panWidthMin;
  [SerializeField]
  private float panWidthMax;
  [SerializeField]
  private float rotateSpeed;

  [SerializeField]
  private SpriteAnimator fireAnim;
  [SerializeField]
  private SpriteAnimator panAnim;
  [SerializeField]
  private SpriteAnimator smokeAnim;
  [SerializeField]
  private SpriteAnimator cookCompleteFX;

  [SerializeField]
  private GameObject stoveKnob;

  [SerializeField]
  private GameObject foodIconContainer;
  [SerializeField]
  private GameObject foodNameContainer;
  [SerializeField]
  private tk2dBaseSprite foodIcon;
  [SerializeField]
  private tk2dBaseSprite leftBanner;
  [SerializeField]
  private tk2dBaseSprite midBanner;
  [SerializeField]
  private tk2dBaseSprite rightBanner;
  [SerializeField]
  private TextMeshProUGUI foodNameTxt;

  /// <summary>
  /// Pool of ingredient objects indexed by a running count in Call, so it needs at least as many
  /// entries as the recipe's total quantity.
  /// </summary>
  [SerializeField]
  private List<CookingIngredient> ingredientsList;
  /// <summary>
  /// Counts up as ingredients are launched in Call, then counts down as each one reports
  /// completion.
  /// </summary>
  private int ingredientsCount;

  private int cookCnt;

  /// Audio
  // SFX
  [SerializeField]
  private AudioEnum.SFXID fireOnSFX;
  [SerializeField]
  private AudioEnum.SFXID fireOffSFX;
  [SerializeField]
  private AudioEnum.SFXID fireLoopSFX;
  [SerializeField]
  private AudioEnum.SFXID cookSFX;
  [SerializeField]
  private AudioEnum.SFXID cookCompleteSFX;

  /// Custom event
  public System.EventHandler OnCookComplete;

  private void Awake () {
    for (int i = 0; i < this.ingredientsList.Count; i += 1) {
      // Plain assignment replaces any other handler already attached to each ingredient.
      this.ingredientsList[i].OnIngredientAnimComplete = new System.EventHandler (OnIngredientAnimComplete);
    }

    // FIRE_ON plays once and then hands over to a repeating FIRE_COOK.
    this.fireAnim.AddCustomEventAtEnd (FIRE_ON).AddListener ((_b) => {
      this.fireAnim.PlayStartingAtTime (FIRE_COOK, 0, false, false, LoopType.repeat);
    });
    // PAN_COOK is played on repeat, so this end event fires on every loop; that is what
    // CookingComplete counts.
    this.panAnim.AddCustomEventAtEnd (PAN_COOK).AddListener (this.CookingComplete);

    // Frame 5 of the completion effect reveals the food icon partway through the burst.
    this.cookCompleteFX.AddCustomEvent (5).AddListener ((_b) => {
      this.foodIconContainer.SetActive (true);
    });
    this.cookCompleteFX.AddCustomEventAtEnd ().AddListener ((_b) => {
      // A 0.2 second fade brings in the banner and name, and only then is OnCookComplete raised.
      LeanTween.value (0.0f, 1.0f, 0.2f).setOnUpdate ((_a) => {
        this.SetAlpha (_a);
      }).setOnComplete (() => { if (this.OnCookComplete != null) this.OnCookComplete (this, System.EventArgs.Empty); });
    });

    this.Hide ();
  }

  public void Call (ItemEnum.ItemID _foodID) {
    // Clears the counters and visuals left from any earlier run before starting a new one.
    this.Hide ();
    Vector3 origin = StaticParameter.VECTOR_ZERO;
    origin.y = this.hidePosition;
    this.transform.localPosition = origin;

    ItemData itemData = new ItemData ();
    itemData.CloneItem (ItemDataManager.GET_ITEM_DATA_BY_ID (_foodID));
    this.foodIcon.SetSprite (itemData.itemIconName);
    this.foodNameTxt.text = itemData.GetLocalizeItemName;

    // LeanTween.value tweens serve as timers here: a 0.2 s slide, a 0.5 s wait, the knob turns to
    // -90 degrees, a 0.3 s wait, and then the ingredients drop.
    LeanTween.moveLocalY (this.gameObject, 0, 0.2f).setOnComplete (() => {
      LeanTween.value (0.0f, 1.0f, 0.5f).setOnComplete (() => {
        this.stoveKnob.transform.localRotation = Quaternion.Euler (0, 0, -90);
        LeanTween.value (0.0f, 1.0f, 0.3f).setOnComplete (() => {
          float delay = 0.2f;
          List<ItemIDStacking> iingredientIDList = RecipeDataManager.GET_INGREDIENT_LIST (_foodID);
          // With an empty recipe no ingredient reports back, so StartCooking is never reached.
          ingredientsCount = 0;
          for (int i = 0; i < iingredientIDList.Count; i += 1) {
            for (int n = 0; n < iingredientIDList[i].itemQty; n += 1) {
              Vector3 position = new Vector3 ();
              position.x = UnityEngine.Random.Range (this.panWidthMin, this.panWidthMax);
              // The delay is the ingredient's index in the recipe list times 0.2 s. Two units of
              // the first ingredient and one of the second start at 0, 0 and 0.2 seconds.
              this.ingredientsList[ingredientsCount].Set (iingredientIDList[i].itemID, i * delay, this.rotateSpeed);
              ingredientsCount += 1;
            }
          }
        });

      });
    });
  }

  public void Hide () {
    this.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
    this.HideIngredients ();
    this.foodIconContainer.SetActive (false);
    this.SetAlpha (0.0f);
    this.ingredientsCount = 0;
    this.cookCnt = 0;
  }

  private void OnIngredientAnimComplete (object s, System.EventArgs e) {
    this.ingredientsCount -= 1;
    if (this.ingredientsCount <= 0) {
      this.StartCooking ();
    }
  }

  private void StartCooking () {
    // The pan clip count restarts for each cooking run.
    this.cookCnt = 0;
    this.fireAnim.PlayStartingAtFrame (FIRE_ON, 0, true, false, LoopType.repeat);
    Chemist_SFX.PLAY_SFX_UI (this.fireOnSFX);

    // The fire loop sound starts 0.2 s after the fire-on sound, and the pan clip starts after 1
    // second.
    LeanTween.value (0.0f, 1.0f, 0.2f).setOnComplete (() => {
      Chemist_SFX.PLAY_SFX_SAVED (this.fireLoopSFX, this.gameObject);
    });
    LeanTween.value (0.0f, 1.0f, 1.0f).setOnComplete (() => {
      this.panAnim.PlayStartingAtFrame (PAN_COOK, 0, false, false, LoopType.repeat);
    });
  }

  private void CookingComplete (Cynobex.SpritedowAnimator.BaseAnimator b) {
    this.cookCnt += 1;
    Chemist_SFX.PLAY_SFX_UI (this.cookSFX);
    // The first three clip ends only play the cook sound.
    if (this.cookCnt < COOK_COUNTER_LIMIT) {
      return;
    }

    // After the last end the pan idles; 0.2 s later the fire goes out, the loop sound stops and
    // the knob returns to 0. At 0.5 s smoke starts, and 0.3 s after that the completion sound and
    // effect play.
    this.panAnim.PlayStartingAtFrame (PAN_IDLE, 0, true, false, LoopType.repeat);

    LeanTween.value (0.0f, 1.0f, 0.2f).setOnComplete (() => {
      this.fireAnim.PlayStartingAtTime (FIRE_OFF, 0, true, false, LoopType.repeat);
      Chemist_SFX.STOP_SFX_SAVED (this.fireLoopSFX, this.gameObject);
      Chemist_SFX.PLAY_SFX_UI (this.fireOffSFX);
      this.stoveKnob.transform.localRotation = Quaternion.Euler (0, 0, 0);
    });

    LeanTween.value (0.0f, 1.0f, 0.5f).setOnComplete (() => {
      this.smokeAnim.PlayStartingAtFrame (0, true, false, LoopType.repeat);
      LeanTween.value (0.0f, 1.0f, 0.3f).setOnComplete (() => {
        Chemist_SFX.PLAY_SFX_UI (this.cookCompleteSFX);
        this.cookCompleteFX.PlayStartingAtFrame (0, true, false, LoopType.repeat);
      });
    });
  }

  private void HideIngredients () {
    for (int i = 0; i < this.ingredientsList.Count; i += 1) {
      this.ingredientsList[i].Hide ();
    }
  }

  private void SetAlpha (float _a) {
    // All three banner pieces take midBanner's colour, so the left and right pieces also get its
    // RGB, not only the new alpha.
    Color barColor = this.midBanner.color;
    Color txtColor = this.foodNameTxt.color;
    barColor.a = _a;
    txtColor.a = _a;

    this.leftBanner.color = barColor;
    this.midBanner.color = barColor;
    this.rightBanner.color = barColor;
    this.foodNameTxt.color = txtColor;
  }
}
