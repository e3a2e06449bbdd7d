/*
 * Runs a lane-dodging minigame in which the player moves an icon between three rows to avoid
 * objects travelling along x. StartMiniGame resets lives and the row, picks pattern assets for the
 * symptom difficulty and flattens random picks into a queue of spawn entries. While active, Update
 * takes the next queue entry each time its delay elapses, moves every live pooled object, tests
 * each against the icon's row and reads up/down input. Each hit costs one of five lives, and
 * losing the last one ends the game as a loss. Reaching the end of the queue switches to END, and
 * the game finishes after a five-second tween.
 */
using InControl;
using System.Collections.Generic;
using UnityEngine;
using Cynobex.SpritedowAnimator;

public class DiagnoseDodgeGame : MiniGame, IControllable
{
    /// <summary>
    /// Vertical spacing between rows: row 0 sits at y 30, row 1 at y 0 and row 2 at y -30.
    /// </summary>
    private const float ROW_OFFSET = 30f;
    private const string GREEN_ICON = "UI_DIAGNOSE_LAMPGREEN";
    private const string RED_ICON = "UI_DIAGNOSE_LAMPRED";

	[SerializeField] private DodgeObject dodgeObjectPrefab;
    [SerializeField] private SpriteAnimator dodgeObjectFX;
	[SerializeField] private Transform dodgeObjectContainer;
	[SerializeField] private Transform dodgeFXContainer;

    /// <summary>
    /// Fixed pool of 40 objects built in Init; GetDodgeObject scans exactly 40 indices, so the pool
    /// size and that loop must stay equal.
    /// </summary>
    private List<DodgeObject> dodgeObjectList = new List<DodgeObject> ();
    private List<SpriteAnimator> dodgeFXList = new List<SpriteAnimator> ();

    /// <summary>
    /// Seconds since the last queue entry was consumed, measured with unscaled time so time scale
    /// does not affect it.
    /// </summary>
    private float spawnElapsed;
	[SerializeField] private tk2dSprite healthIcon;
	[SerializeField] private GameObject hitFX;

    /// <summary>
    /// Row of the player icon, clamped to 0..maxRow-1 and compared with DodgeObject.GetRow during
    /// collision checks.
    /// </summary>
    private int currentRow;
    private int maxRow;
	[SerializeField] private GameObject quitDiagnoseConfirmation;

    [SerializeField] private float testSpeed;
    /// <summary>
    /// Starts as the inspector value for the first spawn, then is overwritten with half of each
    /// consumed entry's tickRate.
    /// </summary>
    [SerializeField] private float spawnRate;
    /// <summary>
    /// Remaining seconds the red icon and hit effect stay visible; set to 0.2 on a hit.
    /// </summary>
    [SerializeField] private float hitFXDelay;
    /// <summary>
    /// x position at which an object has passed the icon and is removed without a penalty.
    /// </summary>
    [SerializeField] private float EXIT_POS;
    private int dodgePatternCount;

    private int life;
    [SerializeField] GameObject lifeContainer;
    [SerializeField] private List<GameObject> lifeIconList;

    private List<DodgePatternData> dodgePatternList;
    private DodgeGameSetting dodgeGameSetting;

    /// <summary>
    /// Index of the next entry in dodgePatternList to be consumed by SpawnDodgeObject.
    /// </summary>
    private int patternCnt;
    private List<DodgePatternSO> dodgePatternSOList;
    
    [Header("Debug")]
    [SerializeField] private bool testPattern;
    [SerializeField] private List<DodgePatternSO> testPatternList;

    public ControllerActions controller { get; set; }

	void Start () 
    {
        Init ();
	}

    protected override void Init ()
    {
        base.Init ();

        InitController ();

        // Pools are created once, and inactive objects are reused for every spawn, so no
        // instantiation happens during play.
        for (int i = 0; i < 40; i++)
        {
            DodgeObject _object = Instantiate (dodgeObjectPrefab, dodgeObjectContainer);
            _object.gameObject.SetActive (false);
            dodgeObjectList.Add (_object);
        }

        for (int i = 0; i < 10; i++)
        {
            SpriteAnimator _fx = Instantiate (dodgeObjectFX, dodgeFXContainer);
            dodgeFXList.Add (_fx);
        }

        // Three rows, indexed 0 to 2; MoveIcon and SetIconPosition depend on this.
        maxRow = 3;

        dodgePatternList = new List<DodgePatternData> ();
        
        spawnElapsed = 0f;
            
        patternCnt = 0;
        
        // Provisional score target; GenerateDodgePatternList replaces it once the actual queue
        // length is known.
        miniGameScore.Init (100f);

        isActive = false;
    }

    private void GenerateDodgePatternList ()
    {
        dodgePatternList.Clear ();

        // Running sum of every queued entry's tickRate.
        float _temp = 0f;
        
        patternCnt = 0;

        if (!testPattern)
        {
            int _patternCnt = dodgePatternSOList.Count;

            for (int i = 0; i < dodgePatternCount; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so any matching asset
                // can be picked, including the same one repeatedly; at least one asset must match
                // the difficulty.
                List<DodgePatternData> _list = dodgePatternSOList[UnityEngine.Random.Range (0, _patternCnt)].patternList;

                // The extra iteration appends one gap entry after each picked asset. For example,
                // an asset with tickRates 1, 1 and 2 adds four entries and 6 to _temp.
                for (int j = 0; j < (_list.Count + 1); j++)
                {
                    if (j < _list.Count)
                    {
                        dodgePatternList.Add (_list[j]);
                        _temp += _list[j].tickRate;
                    }
                    else
                    {
                        // A row of 0 spawns nothing in SpawnDodgeObject, so this entry only
                        // inserts a pause.
                        DodgePatternData _data = new DodgePatternData ();
                        _data.row = 0;
                        _data.tickRate = 2f;
                        dodgePatternList.Add (_data);
                        _temp += 2f;
                    }
                }
            }
        }
        else
        {
            int _patternCnt = testPatternList.Count;

            // The debug path always takes five picks from the inspector list, whatever the
            // difficulty.
            for (int i = 0; i < 5; i++)
            {
                List<DodgePatternData> _list = testPatternList[UnityEngine.Random.Range(0, _patternCnt)].patternList;

                for (int j = 0; j < _list.Count; j++)
                {
                    if (j < _list.Count)
                    {
                        dodgePatternList.Add(_list[j]);
                        _temp += _list[j].tickRate;
                    }
                    else
                    {
                        DodgePatternData _data = new DodgePatternData();
                        _data.row = 0;
                        _data.tickRate = 2f;
                        dodgePatternList.Add(_data);
                        _temp += 2f;
                    }
                }
            }
        }

        // Spawn delays are half of each tickRate, so half the sum is the queue's running time in
        // seconds. For example, a total of 20 gives a target of 10, matching the unscaled seconds
        // added each frame in Update.
        miniGameScore.Init (_temp * 0.5f);
    }

    void Update ()
    {
        if (!isActive)
        {
            return;
        }
        // END keeps moving, colliding and scoring but stops spawning, so objects already on screen
        // can still hit during the five-second wind-down.
        switch (miniGameState)
        {
            case MiniGameState.NONE:
                break;
            case MiniGameState.ACTIVE:
                SpawnDodgeObject ();
                DodgeObjectUpdate ();
                DodgeControl ();
                miniGameScore.AddScore (Time.unscaledDeltaTime);
                HitFXUpdate ();
			break;
			case MiniGameState.END:
			DodgeObjectUpdate();
			DodgeControl();
			miniGameScore.AddScore(Time.unscaledDeltaTime);
			HitFXUpdate();
			break;
            default:
            break;
        }
    }

    private void ResetDodgeGame ()
    {
        // Clears every pooled object left from a previous round before lives are restored.
        for (int i = 0, _count = dodgeObjectList.Count; i < _count; i++)
        {
            dodgeObjectList[i].Remove (true);
        }

        life = 5;
        RefreshLife ();
    }

    private void RefreshLife ()
    {
        lifeContainer.SetActive (true);

        // Exactly five icons are toggled, so lifeIconList needs at least five entries; with life
        // 3, icons 0 to 2 show and icons 3 and 4 hide.
        for (int i = 0; i < 5; i++)
        {
            lifeIconList[i].SetActive (life > i);
        }
    }

    private void DodgeObjectUpdate ()
    {
        for (int i = 0, _count = dodgeObjectList.Count; i < _count; i++)
        {
            if (dodgeObjectList[i].isActive)
            {
                // Movement uses unscaled delta, so objects keep their speed when the time scale
                // changes.
                dodgeObjectList[i].Move (testSpeed * Time.unscaledDeltaTime);
                // A hit removes the object through Remove(true), while leaving past EXIT_POS uses
                // Remove(false), which keeps the two outcomes distinct.
                if (CheckObjectCollideWithIcon (dodgeObjectList[i]))
                {
                    Chemist_SFX.PLAY_SFX_UI (wrongSFX);
                    dodgeObjectList[i].Remove (true);
                }

                if (dodgeObjectList[i].GetObjectX >= EXIT_POS)
                {
                    dodgeObjectList[i].Remove (false);
                }
            }
        }
    }

    private void HitFXUpdate ()
    {
        if (hitFXDelay > 0f)
        {
            // Counts down, and restores the green icon once it crosses zero; while the value is 0
            // or below, nothing changes.
            hitFXDelay -= Time.deltaTime;

            if (hitFXDelay <= 0f)
            {
                healthIcon.SetSprite (GREEN_ICON);
                hitFX.SetActive (false);
            }
        }
    }

    private void SpawnDodgeObject ()
    {
        spawnElapsed += Time.unscaledDeltaTime;

        // For example, consuming an entry with tickRate 2 makes the next entry due 1 second later.
        if (spawnElapsed >= spawnRate)
        {
            DodgePatternData _data = dodgePatternList[patternCnt];

            // Entry rows are 1-based with 0 meaning a gap, so row - 1 matches currentRow's 0..2
            // range.
            if (_data.row > 0)
            {
                DodgeObject _object = GetDodgeObject;

                // When all 40 pooled objects are active, this entry's object is skipped, but the
                // queue still advances.
                if (_object != null)
                {
                    _object.Spawn (_data.row - 1);
                }
            }

            spawnRate = _data.tickRate * 0.5f;
            
			spawnElapsed = 0f;
			
            patternCnt++;

            if (patternCnt >= dodgePatternList.Count)
            {
                miniGameState = MiniGameState.END;

                // The tween is bound to this gameObject so that a loss can cancel it with
                // LeanTween.cancel before it calls EndMiniGame.
                LeanTween.value(gameObject, 0f, 1f, 5f).setOnComplete (delegate 
                {
                    EndMiniGame();
                });
            }
        }
    }

    /// <summary>
    /// check collision on dodge icons
    /// </summary>
    /// <param name="_object">dodge object need to check</param>
    private bool CheckObjectCollideWithIcon (DodgeObject _object)
    {
        if (!_object.isActive)
        {
            return false;
        }

        float _x = _object.GetObjectX;
        
        int _row = _object.GetRow;

        // An object hits when its x is within 10 of the 95..105 span, so x from 85 to 115
        // inclusive. For example, x = 88 gives 98 >= 95 and 78 <= 105, which is a hit if the rows
        // match.
        float _collider_distance = 10f;

        if (_row == currentRow && (_x + _collider_distance) >= 95f && (_x - _collider_distance) <= 105)
        {
            hitFX.SetActive (true);
            healthIcon.SetSprite (RED_ICON);
            hitFXDelay = 0.2f;

            SpriteAnimator _fx = GetDodgeFX;
            _fx.gameObject.SetActive (true);
            // The effect is placed at the icon's local position, so it shows where the player
            // currently is.
            _fx.transform.localPosition = healthIcon.transform.localPosition;

            _fx.PlayStartingAtFrame (0, true, false, LoopType.repeat);

            life--;
            RefreshLife ();

            if (life <= 0)
            {
                // Cancelling the pending END tween first keeps EndMiniGame from running a second
                // time, without the loss flag.
                LeanTween.cancel (gameObject);
                EndMiniGame (true);
            }

            return true;
        }

        return false;
    }

	protected override void StartMiniGame (DiseaseEnum.SymptomDifficulty _diff)
    {
        ResetDodgeGame ();
        
		// Starts the icon on the middle row.
		currentRow = 1;
		
        life = 5;

        hitFX.SetActive (false);
        healthIcon.SetSprite (GREEN_ICON);

        // A, B and SPECIAL use EASY assets with 5 picks, C uses MEDIUM with 6, and D uses HARD
        // with 7.
        switch (_diff)
        {
            case DiseaseEnum.SymptomDifficulty.A:
            case DiseaseEnum.SymptomDifficulty.B:
            case DiseaseEnum.SymptomDifficulty.SPECIAL:
                dodgePatternSOList = AssetsManager.Instance.dodgePatternPool.FindAll (_data => _data.difficulty == DifficultyEnum.DifficultyLevel.EASY);
                dodgePatternCount = 5;
            break;

            case DiseaseEnum.SymptomDifficulty.C:
                dodgePatternSOList = AssetsManager.Instance.dodgePatternPool.FindAll (_data => _data.difficulty == DifficultyEnum.DifficultyLevel.MEDIUM);
                dodgePatternCount = 6;
            break;

            case DiseaseEnum.SymptomDifficulty.D:
                dodgePatternSOList = AssetsManager.Instance.dodgePatternPool.FindAll (_data => _data.difficulty == DifficultyEnum.DifficultyLevel.HARD);
                dodgePatternCount = 7;
            break;
        }

        SetIconPosition ();

        GenerateDodgePatternList ();

        // In the tutorial path isActive stays false, so Update returns early even though
        // miniGameState becomes ACTIVE below; TutorialFinish starts play when the tutorial UI is
        // removed.
        if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.DIAGNOSE_DODGE) == TutorialEnum.TutorialState.ACTIVE)
        {
            TutorialUI _tutorial = UIManager.TUTORIAL_UI;
            _tutorial.OnRemove = TutorialFinish;
            _tutorial.Call (TutorialEnum.TutorialID.DIAGNOSE_DODGE);
        }
        else
        {
            isActive = true;

            hitFXDelay = 0;

            ControllerManager.SWITCH_CONTROL (GetControllerType);
            
			miniGameState = MiniGameState.ACTIVE;
        }
		miniGameState = MiniGameState.ACTIVE;
	}

    protected override void QuitMiniGame ()
    {
    }

    protected void EndMiniGame (bool _isLosing = false)
    {
        // Clearing isActive stops Update at once; on a loss ForceLose runs before MiniGameComplete
        // so the final result is a loss.
        isActive = false;

        if (_isLosing)
        {
            miniGameScore.ForceLose ();
        }
        
        miniGameScore.MiniGameComplete ();
    }

    private void TutorialFinish (object s, System.EventArgs e)
    {
        isActive = true;
        miniGameState = MiniGameState.ACTIVE;
        ControllerManager.SWITCH_CONTROL(GetControllerType);
    }

    /// <summary>
    /// The main and shortcut bindings are checked separately, so pressing both in one frame moves
    /// two steps, which MoveIcon then clamps.
    /// </summary>
    private void DodgeControl ()
    {
        if (controller.Up.WasPressed)
        {
            MoveIcon (-1);
        }

        if (controller.SHORTCUT_UP.WasPressed)
        {
            MoveIcon(-1);
        }

        if (controller.Down.WasPressed)
        {
            MoveIcon (1);
        }

        if (controller.SHORTCUT_DOWN.WasPressed)
        {
            MoveIcon(1);
        }
    }

    [SerializeField] private AudioEnum.SFXID moveSFX;
    private void MoveIcon (int _value)
    {
        // For example, currentRow 2 plus 1 gives 3, which is clamped back to 2; the move sound
        // still plays.
        currentRow += _value;
        
        if (currentRow < 0)
        {
            currentRow = 0;
        }

        if (currentRow >= (maxRow - 1))
        {
            currentRow = maxRow - 1;
        }

        SetIconPosition ();
        Chemist_SFX.PLAY_SFX_UI (moveSFX);
        
    }

    private void SetIconPosition ()
    {
        Vector3 _pos = healthIcon.transform.localPosition;
        // For example, row 2 gives 30 - 60 = -30.
        _pos.y = ROW_OFFSET - (ROW_OFFSET * currentRow);

        healthIcon.transform.localPosition = _pos;
    }

    private void QuitDiagnoseConfirmationControl ()
    {
        // SILANG ends the game without marking it lost.
        if (controller.SILANG.WasPressed)
        {
            EndMiniGame();
        }

        if (controller.BULAT.WasPressed)
        {
            // BULAT hides the confirmation and pauses updates in NONE for 0.5 s before returning
            // to ACTIVE.
            miniGameState = MiniGameState.NONE;
            quitDiagnoseConfirmation.SetActive (false);
            
			LeanTween.value (0f, 1f, 0.5f).setOnComplete (delegate 
            {
                miniGameState = MiniGameState.ACTIVE;
            });
        }
    }

    public void InitController ()
    {
        // The controller is fetched before the game registers itself, so DodgeControl reads a
        // valid controller once play starts.
        controller = ControllerManager.GET_CONTROLLER;
        ControllerManager.ASSIGN_CONTROLLER (this);
    }

    public void DisableController ()
    {
        isActive = false;
    }

    public void EnableController ()
    {
        isActive = true;
    }

    public bool IsControllerActive { get { return isActive && ControllerManager.CONTROL_ACTIVE; } }

    public ControllerEnum.ControlType GetControllerType { get { return ControllerEnum.ControlType.DIAGNOSE_DODGE; } }

    /// <summary>
    /// Returns the first inactive pooled object, or null when all 40 are active.
    /// </summary>
    public DodgeObject GetDodgeObject
    {
        get
        {
            DodgeObject _object = null;

            for (int i = 0; i < 40; i++)
            {
                if (!dodgeObjectList[i].isActive)
                {
                    _object = dodgeObjectList[i];
                    break;
                }
            }

            return _object;
        }
    }

    /// <summary>
    /// Returns the first effect that is not playing, or null when all 10 are playing.
    /// </summary>
    public SpriteAnimator GetDodgeFX
    {
        get
        {
            SpriteAnimator _fx = null;

            for (int i = 0; i < 10; i++)
            {
                if (!dodgeFXList[i].IsPlaying)
                {
                    _fx = dodgeFXList[i];
                    break;
                }
            }

            return _fx;
        }
    }
}
