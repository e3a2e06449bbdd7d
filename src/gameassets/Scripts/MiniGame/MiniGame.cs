/*
 * Base class for mini games. Call resets the shared state and places the game, then hands off to
 * the StartMiniGame hook. When the shared MiniGameScore finishes its report, control returns to
 * the previous owner, and after one second the game hides and raises OnMiniGameComplete.
 * Subclasses must call Init so the score callback is wired.
 */
using InControl;
using UnityEngine;

public class MiniGame : MonoBehaviour {
    protected enum MiniGameState { NONE, ACTIVE, END, QUIT_CONFIRMATION }
    protected MiniGameState miniGameState;

    [SerializeField] protected Vector3 miniGamePosition;

    /// <summary>
    /// Subclasses check these flags in Update. isActive gates the whole game, and isPause stops
    /// timing and input during transitions.
    /// </summary>
    protected bool isActive;
    protected bool isPause;

    [SerializeField] protected MiniGameScore miniGameScore;
    [SerializeField] protected AudioEnum.SFXID successSFX, failSFX, correctSFX, wrongSFX;

    public System.EventHandler OnMiniGameComplete;

    protected virtual void Init() {
        miniGameScore.OnScoreReportComplete = OnScoreReportComplete;
    }

    /// <summary>
    /// The state flags are reset before StartMiniGame runs, so overrides see an active, unpaused
    /// game.
    /// </summary>
    public void Call(DiseaseEnum.SymptomDifficulty _difficulty) {
        miniGameState = MiniGameState.NONE;
        isActive = true;
        isPause = false;
        gameObject.SetActive(true);
        transform.localPosition = miniGamePosition;
        StartMiniGame(_difficulty);
    }

    protected virtual void StartMiniGame(DiseaseEnum.SymptomDifficulty _difficulty) {
    }

    protected virtual void EndMiniGame() {
    }

    protected virtual void QuitMiniGame() {
    }

    /// <summary>
    /// The sender is the DiagnoseScore that MiniGameScore passes, and it is forwarded to listeners
    /// as the sender. Control is returned immediately, while hiding waits one second.
    /// </summary>
    protected virtual void OnScoreReportComplete(object s, System.EventArgs e) {
        ControllerManager.RETURN_TO_PREVIOUS_CONTROL();
        LeanTween.value(0f, 1f, 1f).setOnComplete(() => {
            gameObject.SetActive(false);
            isActive = false;
            if (OnMiniGameComplete != null) {
                OnMiniGameComplete((DiseaseEnum.DiagnoseScore)s, System.EventArgs.Empty);
            }
        });
    }
}
