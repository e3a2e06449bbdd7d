/*
 * Loops a heal effect every 3 s. Each run hides the bar and frame, shows them again after 0.15 s,
 * fills the bar over fillTime after a 0.3 s delay, blinks the bar, and turns the icon green at 2
 * s. Update counts delay down and restarts Heal once it drops below zero.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TestHeal : MonoBehaviour {
    [SerializeField] private SpriteRenderer healthIcon;
    [SerializeField] private SpriteRenderer healthStateFrame;
    [SerializeField] private Image healthStateBar;
    
    float delay;
    public float fillTime;

    void Awake() {
        Heal();
    }

    private void Update() {
        delay -= Time.deltaTime;
        if (delay < 0) {
            Heal();
        }
    }

    void Heal() {
        bool _blink = false;
        
        Color _c = healthStateBar.color;
        _c.a = 1;
        healthStateBar.fillAmount = 0;
        healthStateBar.color = _c;
        
        healthStateBar.gameObject.SetActive(false);
        healthStateFrame.gameObject.SetActive(false);
        
        healthIcon.color = Color.white;
        // The next run starts about 3 s later; tweens still running from the previous run are not
        // cancelled.
        delay = 3;
        
        LeanTween.value(0, 1, 0.15f).setOnComplete(OnComplete);
        
        LeanTween.value(0, 1, fillTime).setDelay(0.3f).setOnUpdate(OnUpdate);

        // With ping-pong 4 and complete-on-repeat, OnComplete2 runs at each repeat and toggles the
        // alpha. The first call sets alpha to 1, which it already is, so visible blinking begins
        // with the second call. With fillTime 1, the blinking starts at 1.3 s.
        LeanTween.value(0f, 1, 0.1f).setDelay(fillTime + 0.3f).setLoopPingPong(4).setOnCompleteOnRepeat(true).setOnComplete(OnComplete2);

        LeanTween.value(0, 1, 0.1f).setDelay(2).setOnComplete(OnComplete3);

        void OnUpdate(float value) {
            healthStateBar.fillAmount = value;
        }

        void OnComplete() {
            healthIcon.gameObject.SetActive(true);
            healthStateBar.fillAmount = 0;
            healthStateBar.gameObject.SetActive(true);
            healthStateFrame.gameObject.SetActive(true);
        }

        void OnComplete2() {
            if (_blink == false) {
                _c.a = 1;
                _blink = true;
            }
            else {
                _c.a = 0;
                _blink = false;
            }
            healthStateBar.color = _c;
        }

        void OnComplete3() {
            healthIcon.color = Color.green;
        }
    }
}
