/*
 * Shows one memory-game button that can be enabled or dimmed, can blink during a demonstration,
 * and can flash a correct or wrong light. Every method drives the sprite colour and the two light
 * objects directly, with LeanTween delays used as timers.
 */
using Cynobex.SpritedowAnimator;
using UnityEngine;

public class MemoryInput : MonoBehaviour {
    private readonly Color MISS_COLOR = new Color(.6f, .6f, .6f, .5f);

    [SerializeField] private tk2dBaseSprite objectSprite;
    [SerializeField] private GameObject correctLight;
    [SerializeField] private GameObject wrongLight;

    /// <summary>
    /// Write-only. Setting it switches both lights off and sets the sprite to full colour when true
    /// or the disabled colour when false.
    /// </summary>
    public bool active {
        set {
            correctLight.SetActive(false);
            wrongLight.SetActive(false);

            if(value) {
                objectSprite.color = StaticParameter.DEFAULT_COLOR;
            } else {
                objectSprite.color = StaticParameter.DISABLE_UI_COLOR;
            }
        }
    }

    /// <summary>
    /// Buttons start dimmed until something enables them.
    /// </summary>
    private void Awake() {
        active = false;
    }

    /// <summary>
    /// Lights the button for _blinkDelay seconds and then dims it again.
    /// </summary>
    public void Demo(float _blinkDelay) {
        objectSprite.color = StaticParameter.DEFAULT_COLOR;
        correctLight.SetActive(true);
        LeanTween.value(0f, 1f, _blinkDelay).setOnComplete(() => {
            objectSprite.color = StaticParameter.DISABLE_UI_COLOR;
            correctLight.SetActive(false);
        });
    }

    public void Correct() {
        correctLight.SetActive(true);
        wrongLight.SetActive(false);

        LeanTween.value(0f, 1f, 0.5f).setOnComplete(() => {
            correctLight.SetActive(false);
        });
    }

    /// <summary>
    /// The three delays all start at once. The light goes off at 0.2 s, back on at 0.4 s and off at
    /// 0.6 s, giving a double blink.
    /// </summary>
    public void Wrong() {
        correctLight.SetActive(false);
        wrongLight.SetActive(true);

        LeanTween.value(0f, 1f, 0.2f).setOnComplete(() => {
            wrongLight.SetActive(false);
        });
        LeanTween.value(0f, 1f, 0.4f).setOnComplete(() => {
            wrongLight.SetActive(true);
        });
        LeanTween.value(0f, 1f, 0.6f).setOnComplete(() => {
            wrongLight.SetActive(false);
        });
    }

    private void SetAlpha(float _a) {
        
    }

    private void SetColor(Color _c) {
    }

    private void GetInputObjectByID(MiniGameEnum.MiniGameInputID _id) {
    }
}
