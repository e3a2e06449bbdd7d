/*
 * Controls one obstacle in a three-row dodge lane. Spawn places it at the left edge of the chosen
 * row and fades it in, Move shifts it along x each time it is called, and Remove marks it inactive
 * and fades it out. The isActive flag and the position getters let a controlling script find live
 * obstacles and test them by row and x.
 */
using UnityEngine;

public class DodgeObject : MonoBehaviour {
    private readonly Vector3 LEFT_POSITION = new Vector3(-137.5f, 0, 0);
    private readonly Vector3 RIGHT_POSITION = new Vector3(137.5f, 0f, 0f);
    /// <summary>
    /// Vertical distance between rows.
    /// </summary>
    private const float ROW_OFFSET = 30;

    private readonly Color MISS_COLOR = new Color(.6f, .6f, .6f, .5f);

    private int row;

    [SerializeField] tk2dBaseSprite sprite;

    [HideInInspector] public bool isActive;

    private Vector3 moveModifier;

    [SerializeField] private float spriteWidth;


    private void Awake() {
        
    }

    // 0 = top, 1 = mid, 2 = bottom

    public void Spawn(int _row) {
        row = _row;

        gameObject.SetActive(true);
        isActive = true;
        SetColor(StaticParameter.DEFAULT_COLOR);
        SetAlpha(0f);
        Vector3 p = LEFT_POSITION;
        p.y = ROW_OFFSET - (row * ROW_OFFSET);
        transform.localPosition = p;
        LeanTween.value(0f, 1f, .2f).setOnUpdate((float _a) => {
            SetAlpha(_a);
        });
    }

    /// <summary>
    /// Adds the given pixels to the local x position. Positive values move toward RIGHT_POSITION.
    /// </summary>
    public void Move(float _movementPx) {
        float move = _movementPx;
        moveModifier = transform.localPosition;
        moveModifier.x += move;
        transform.localPosition = moveModifier;
    }

    /// <summary>
    /// Clears isActive straight away, so the obstacle stops counting before the 0.2 s fade ends.
    /// The GameObject itself stays enabled.
    /// </summary>
    public void Remove(bool _instant = false) {
        isActive = false;

        if(_instant) {
            SetAlpha(0f);
        } else {
            LeanTween.value(1f, 0f, .2f).setOnUpdate((float _a) => {
                SetAlpha(_a);
            });
        }
    }

    /// <summary>
    /// Rebuilds the colour from DEFAULT_COLOR, so any colour set through SetColor is replaced by
    /// default tint with the given alpha.
    /// </summary>
    private void SetAlpha(float _a) {
        Color c = StaticParameter.DEFAULT_COLOR;
        c.a = _a;
        sprite.color = c;
    }

    private void SetColor(Color _c) {
        sprite.color = _c;
    }

    public float GetObjectX {
        get {
            return transform.localPosition.x;
        }
    }

    public float GetObjectY {
        get {
            return transform.localPosition.y;
        }
    }

    public int GetRow {
        get {
            return row;
        }
    }
}
