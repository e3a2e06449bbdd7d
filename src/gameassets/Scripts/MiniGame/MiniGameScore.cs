/*
 * Keeps score for a mini game, draws it as a bar, and plays the success or fail sequence when
 * asked. Init sets the maximum and the 75 percent pass mark, and AddScore clamps the score and
 * updates the bar. MiniGameComplete then picks a result animation. Both animation chains end by
 * raising OnScoreReportComplete, passing the isSuccess result as the sender.
 */
using Cynobex.SpritedowAnimator;
using UnityEngine;

public class MiniGameScore : MonoBehaviour {
    readonly float BAR_WIDTH = 60f;
    readonly float TARGET_SCORE_PCTG = .75f;
    readonly float COMPLETE_DELAY = 1f;

    [SerializeField] tk2dSprite iconSprite;
    [SerializeField] tk2dUIMask mask;
    [SerializeField] SpriteAnimator successFX, failFX;

    [SerializeField] private float successDelay;

    private float currentScore;
    private float maxScore;
    private float targetScore;

    public System.EventHandler OnScoreReportComplete;

    [SerializeField] protected AudioEnum.SFXID successSFX, failSFX, shineSFX, explodeSFX;

    /// <summary>
    /// Success reporting starts when successFX reaches the end of its animation. Frame 3 of failFX
    /// turns the icon black.
    /// </summary>
    private void Awake() {
        successFX.AddCustomEventAtEnd().AddListener(AnimateSuccessIcon);
        failFX.AddCustomEvent(3).AddListener((BaseAnimator _b) => {
            iconSprite.color = StaticParameter.BLACK_COLOR;
        });
    }

    /// <summary>
    /// Waits successDelay, plays the success sound, then bounces the icon after a further 1 s delay
    /// before reporting the result.
    /// </summary>
    private void AnimateSuccessIcon(BaseAnimator _b) {
        LeanTween.value(0f, 1f, successDelay).setOnComplete(() => {
            Chemist_SFX.PLAY_SFX_UI(successSFX);
            LeanTween.moveLocalY(iconSprite.gameObject, 5f, .5f).setDelay(COMPLETE_DELAY).setLoopPingPong(2).setOnComplete(() => {
                if(OnScoreReportComplete != null) {
                    OnScoreReportComplete(isSuccess, System.EventArgs.Empty);
                }
            });
        });
    }

    /// <summary>
    /// Example: a maximum of 40 gives a pass mark of 30, and great success starts at 36. The bar
    /// starts empty.
    /// </summary>
    public void Init(float _maxScore) {
        Debug.Log("MEMORY MAX SCORE : " + (_maxScore));

        currentScore = 0f;
        maxScore = _maxScore;
        targetScore = _maxScore * TARGET_SCORE_PCTG;
        iconSprite.color = StaticParameter.DEFAULT_COLOR;
        SetMaskSize(0f);
    }

    /// <summary>
    /// Keeps the score between zero and maxScore, then redraws the bar from the resulting fraction.
    /// </summary>
    public void AddScore(float _value) {
        currentScore += _value;
        if(currentScore <= 0f) {
            currentScore = 0;
        } else if(currentScore >= maxScore) {
            currentScore = maxScore;
        }
        SetMaskSize(currentScore / maxScore);
    }

    /// <summary>
    /// The mask hides the unearned part. A fraction of 0.5 gives a mask width of 60 - 30 = 30.
    /// </summary>
    private void SetMaskSize(float _pctg) {
        Vector2 s = mask.size;
        s.x = BAR_WIDTH - (_pctg * BAR_WIDTH);
        mask.size = s;
        mask.Build();
    }

    /// <summary>
    /// Zeroes the score without redrawing the bar.
    /// </summary>
    public void ForceLose() {
        currentScore = 0f;
    }

    public void MiniGameComplete() {
        if(isSuccess == DiseaseEnum.DiagnoseScore.FAIL) {
            MiniGameFail();
        } else {
            MiniGameSuccess();
        }
    }

    private void MiniGameSuccess() {
        LeanTween.value(0f, 1f, .5f).setOnComplete(() => {
            successFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);
            Chemist_SFX.PLAY_SFX_UI(shineSFX);
        });
    }

    /// <summary>
    /// Shakes the icon after a 1 s delay, then plays the fail effect and explosion. FailAnim runs
    /// 1.2 s later, and it reports after a further 3 s.
    /// </summary>
    private void MiniGameFail() {
        LeanTween.moveLocalX(iconSprite.gameObject, -3f, .1f).setDelay(COMPLETE_DELAY).setLoopPingPong(4).setOnComplete(() => {
            failFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);
            Chemist_SFX.PLAY_SFX_UI(explodeSFX);
            LeanTween.delayedCall(gameObject, 1.2f, FailAnim);
        });
    }

    private void FailAnim() {
        Chemist_SFX.PLAY_SFX_UI(failSFX);
        LeanTween.value(0f, 1f, 3f).setOnComplete(() => {
            if(OnScoreReportComplete != null) {
                OnScoreReportComplete(isSuccess, System.EventArgs.Empty);
            }
        });
    }

    /// <summary>
    /// Below 75 percent of the maximum gives FAIL, from 75 to under 90 percent gives SUCCESS, and
    /// 90 percent or more gives GREAT_SUCCESS.
    /// </summary>
    public DiseaseEnum.DiagnoseScore isSuccess {
        get {
            DiseaseEnum.DiagnoseScore s = DiseaseEnum.DiagnoseScore.FAIL;

            if(currentScore < targetScore) {
                s = DiseaseEnum.DiagnoseScore.FAIL;
            }

            if(currentScore >= targetScore && currentScore < (maxScore * 0.9f)) {
                s = DiseaseEnum.DiagnoseScore.SUCCESS;
            }

            if(currentScore >= (maxScore * 0.9f)) {
                s = DiseaseEnum.DiagnoseScore.GREAT_SUCCESS;
            }
            return s;
        }
    }
}
