/*
 * Drives one note of a rhythm mini-game. The note fades in at one edge showing the sprite for its
 * input, slides sideways each time its owner calls Move, and fades out after a hit, a miss or a
 * removal. A private state decides which calls take effect: Move works only while ACTIVE or WRONG.
 * Each fade-out ends in INACTIVE, which isReady reports so the owner can reuse the object. Spawn
 * sets canReceiveInput, and Correct, Wrong and Remove clear it.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

public class RhythmObject : MonoBehaviour
{
    enum RhythmObjectState
    {
        ACTIVE,
        INACTIVE,
        CORRECT,
        WRONG
    }

    /// <summary>
    /// Starting INACTIVE means a fresh object reports isReady before its first Spawn.
    /// </summary>
    private RhythmObjectState rhythmObjectState = RhythmObjectState.INACTIVE;
    private readonly Vector3 LEFT_POSITION = new Vector3(-137.5f, 0, 0);
    private readonly Vector3 RIGHT_POSITION = new Vector3(137.5f, 0, 0);
    private readonly Color MISS_COLOR = new Color(0.6f, 0.6f, 0.6f, 0.5f);
    private int direction;
    private Vector3 moveModifier;
    private MiniGameEnum.MiniGameInputID inputID;

    [SerializeField] private MiniGameInputSpriteDict rhythmObjectSpriteDict;
    private List<MiniGameEnum.MiniGameInputID> rhythmObjectIDList;
    private List<tk2dBaseSprite> rhythmObjectSpriteList;

    [HideInInspector] public bool canReceiveInput;

    /// <summary>
    /// Sprites are gathered once here, including those on inactive children, so SetAlpha and
    /// SetColor reach every input variant even while it is hidden.
    /// </summary>
    private void Awake()
    {
        rhythmObjectIDList = new List<MiniGameEnum.MiniGameInputID>();
        rhythmObjectIDList.Add(MiniGameEnum.MiniGameInputID.DOWN);
        rhythmObjectIDList.Add(MiniGameEnum.MiniGameInputID.TOP);
        rhythmObjectIDList.Add(MiniGameEnum.MiniGameInputID.LEFT);
        rhythmObjectIDList.Add(MiniGameEnum.MiniGameInputID.RIGHT);

        rhythmObjectSpriteList = new List<tk2dBaseSprite>();
        tk2dBaseSprite[] _sprites = GetComponentsInChildren<tk2dBaseSprite>(true);
        for (int i = 0; i < _sprites.Length; i++)
        {
            rhythmObjectSpriteList.Add(_sprites[i]);
        }
    }

    public void Spawn(MiniGameEnum.MiniGameInputID _inputID, int _direction)
    {
        gameObject.SetActive(true);
        rhythmObjectState = RhythmObjectState.ACTIVE;
        inputID = _inputID;
        GetInputObjectByID(inputID);

        SetColor(StaticParameter.DEFAULT_COLOR);
        SetAlpha(0);

        // A _direction of 1 starts at x -137.5 moving right; any other value starts at x 137.5
        // moving left.
        if (_direction == 1)
        {
            direction = 1;
            transform.localPosition = LEFT_POSITION;
        }
        else
        {
            direction = -1;
            transform.localPosition = RIGHT_POSITION;
        }

        // Alpha rises from the 0 set above to 1 over 0.2 seconds.
        LeanTween.value(0, 1, 0.2f).setOnUpdate((float _a) =>
        {
            SetAlpha(_a);
        });
        canReceiveInput = true;
    }

    public void Move(float _speed)
    {
        // A WRONG note keeps sliding while it fades; CORRECT and INACTIVE notes stay still.
        if (rhythmObjectState != RhythmObjectState.ACTIVE && rhythmObjectState != RhythmObjectState.WRONG)
            return;

        moveModifier = transform.localPosition;
        // For example, speed 5 with direction -1 moves the note from x 137.5 to 132.5 in one call.
        moveModifier.x = moveModifier.x + (_speed * direction);
        transform.localPosition = moveModifier;
    }

    public void Correct()
    {
        if (rhythmObjectState == RhythmObjectState.CORRECT) return;
        canReceiveInput = false;
        rhythmObjectState = RhythmObjectState.CORRECT;

        LeanTween.value(1, 0, 0.2f).setOnUpdate((float _a) =>
        {
            SetAlpha(_a);
        }).setOnComplete(() =>
        {
            rhythmObjectState = RhythmObjectState.INACTIVE;
        });
    }

    public void Wrong()
    {
        if (rhythmObjectState == RhythmObjectState.WRONG) return;
        canReceiveInput = false;
        SetColor(MISS_COLOR);
        rhythmObjectState = RhythmObjectState.WRONG;

        // The grey MISS_COLOR holds for 0.1 seconds, then alpha fades from 0.6 to 0 over 0.1
        // seconds.
        LeanTween.value(0.6f, 0, 0.1f).setDelay(0.1f).setOnUpdate((float _a) =>
        {
            SetAlpha(_a);
        }).setOnComplete(() =>
        {
            rhythmObjectState = RhythmObjectState.INACTIVE;
        });
    }

    public void Remove()
    {
        // Only an ACTIVE note is faded here; a note already hit or missed keeps its own fade.
        if (rhythmObjectState != RhythmObjectState.ACTIVE) return;
        canReceiveInput = false;

        LeanTween.value(1, 0, 0.2f).setOnUpdate((float _a) =>
        {
            SetAlpha(_a);
        }).setOnComplete(() =>
        {
            rhythmObjectState = RhythmObjectState.INACTIVE;
        });
    }

    /// <summary>
    /// Replaces each sprite's whole color with DEFAULT_COLOR at the given alpha, so any tint set
    /// earlier by SetColor is overwritten.
    /// </summary>
    private void SetAlpha(float _a)
    {
        Color _c = StaticParameter.DEFAULT_COLOR;
        _c.a = _a;
        for (int i = 0; i < rhythmObjectSpriteList.Count; i++) rhythmObjectSpriteList[i].color = _c;
    }

    private void SetColor(Color _c)
    {
        for (int i = 0; i < rhythmObjectSpriteList.Count; i++) rhythmObjectSpriteList[i].color = _c;
    }

    private void GetInputObjectByID(MiniGameEnum.MiniGameInputID _id)
    {
        // All four variants are hidden before the requested one is shown, so each spawn shows a
        // single input sprite.
        for (int i = 0; i < rhythmObjectIDList.Count; i++)
            rhythmObjectSpriteDict[rhythmObjectIDList[i]].SetActive(false);

        rhythmObjectSpriteDict[_id].SetActive(true);
        return;
    }

    /// <summary>
    /// Apart from the starting state, INACTIVE is set only when a fade-out tween completes, so a
    /// note cannot be reused until its fade ends.
    /// </summary>
    public bool isReady => rhythmObjectState == RhythmObjectState.INACTIVE;
    public bool isActive => rhythmObjectState == RhythmObjectState.ACTIVE;
    public float GetObjectX => transform.localPosition.x;
    public float GetObjectY => transform.localPosition.y;
    public MiniGameEnum.MiniGameInputID GetInputID => inputID;
}
