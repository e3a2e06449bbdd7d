/*
 * Static helpers for the game. They cover I2 localization lookups, number and time formatting,
 * conversions between the eight-way direction enum, angles and vectors, joystick dead-zone
 * handling, a position jitter, and returning to the title menu. The direction helpers work through
 * angles: an enum maps to degrees and then to a unit vector, and a vector snaps back to the
 * nearest 45-degree sector. The neighbour functions chain both steps to turn a direction by 45
 * degrees either way.
 */
using System.Collections.Generic;
using System.Globalization;
using I2.Loc;
using UnityEngine;

public static class FungsiJagat
{
    /// <summary>
    /// NormalizeInput zeroes any axis whose absolute value is below 0.1.
    /// </summary>
    private const float INPUT_DEAD_ZONE = 0.1f;

    #region LOCALIZATION
    public static string GetLocalizeText(this string _term)
    {
        return LocalizationManager.GetTranslation(_term);
    }

    /// <summary>
    /// Null or empty input gives an empty string, and only the first character changes, e.g.
    /// "potion" becomes "Potion".
    /// </summary>
    public static string UppercaseFirst(string _text)
    {
        if (string.IsNullOrEmpty(_text))
            return string.Empty;

        return char.ToUpper(_text[0]) + _text.Substring(1);
    }
    #endregion

    #region STRING
    public static string GetMoneyString(int _money)
    {
        // "N0" with the invariant culture gives comma thousands separators and no decimals, e.g.
        // 1234567 becomes "1,234,567".
        return _money.ToString("N0", CultureInfo.InvariantCulture);
    }

    public static string FloatToTime(float _time, string _format)
    {
        // Negative times clamp to zero. With "HOUR", 3725 seconds gives 1 hour, 3725 % 3600 / 60 =
        // 2 minutes and 3725 % 60 = 5 seconds, printed "01:02:05". Any other format goes to
        // float.ToString.
        if (_time < 0)
            _time = 0;

        if (_format == "HOUR")
        {
            int _hour = (int)(_time / 3600f);
            int _minute = (int)(_time % 3600f / 60f);
            int _second = (int)(_time % 60f);
            return string.Format("{0:00}:{1:00}:{2:00}", _hour, _minute, _second);
        }

        return _time.ToString(_format, CultureInfo.InvariantCulture);
    }
    #endregion

    #region DIRECTION
    public static Vector2 GetVectorFromDirection(this GlobalEnum.Direction _direction)
    {
        // None gives a zero vector. Any value GetAngleFromDirection does not list falls to 0
        // degrees and gives (1, 0).
        if (_direction == GlobalEnum.Direction.None)
            return Vector2.zero;

        return GetV2FromAngle(GetAngleFromDirection(_direction));
    }

    public static float GetAngleFromDirection(GlobalEnum.Direction _direction)
    {
        // Degrees run counter-clockwise from +x with y up, so Top is 90.
        switch (_direction)
        {
            case GlobalEnum.Direction.Right: return 0f;
            case GlobalEnum.Direction.TopRight: return 45f;
            case GlobalEnum.Direction.Top: return 90f;
            case GlobalEnum.Direction.LeftTop: return 135f;
            case GlobalEnum.Direction.Left: return 180f;
            case GlobalEnum.Direction.BottomLeft: return 225f;
            case GlobalEnum.Direction.Bottom: return 270f;
            case GlobalEnum.Direction.RightBottom: return 315f;
            default: return 0f;
        }
    }

    public static GlobalEnum.Direction GetDirectionFromVector(this Vector2 _vector)
    {
        // Vectors with squared length under 0.000001 count as no direction.
        if (_vector.sqrMagnitude < 0.000001f)
            return GlobalEnum.Direction.None;

        // Atan2 is wrapped into 0..360 and divided into 45-degree sectors. The % 8 folds the
        // rounded 8 back to 0: 350 degrees gives 7.78, which rounds to 8 and becomes Right. (1,
        // 0.5) gives 26.6 degrees, which rounds to 1 and becomes TopRight.
        float _angle = Mathf.Repeat(Mathf.Atan2(_vector.y, _vector.x) * Mathf.Rad2Deg, 360f);
        int _sector = Mathf.RoundToInt(_angle / 45f) % 8;

        switch (_sector)
        {
            case 0: return GlobalEnum.Direction.Right;
            case 1: return GlobalEnum.Direction.TopRight;
            case 2: return GlobalEnum.Direction.Top;
            case 3: return GlobalEnum.Direction.LeftTop;
            case 4: return GlobalEnum.Direction.Left;
            case 5: return GlobalEnum.Direction.BottomLeft;
            case 6: return GlobalEnum.Direction.Bottom;
            default: return GlobalEnum.Direction.RightBottom;
        }
    }

    public static GlobalEnum.Direction GetDirection(Vector2 _vector)
    {
        return GetDirectionFromVector(_vector);
    }

    public static GlobalEnum.Direction GetReverseDirection(GlobalEnum.Direction _direction)
    {
        // None and unlisted values map to None.
        switch (_direction)
        {
            case GlobalEnum.Direction.Top: return GlobalEnum.Direction.Bottom;
            case GlobalEnum.Direction.TopRight: return GlobalEnum.Direction.BottomLeft;
            case GlobalEnum.Direction.Right: return GlobalEnum.Direction.Left;
            case GlobalEnum.Direction.RightBottom: return GlobalEnum.Direction.LeftTop;
            case GlobalEnum.Direction.Bottom: return GlobalEnum.Direction.Top;
            case GlobalEnum.Direction.BottomLeft: return GlobalEnum.Direction.TopRight;
            case GlobalEnum.Direction.Left: return GlobalEnum.Direction.Right;
            case GlobalEnum.Direction.LeftTop: return GlobalEnum.Direction.RightBottom;
            default: return GlobalEnum.Direction.None;
        }
    }

    /// <summary>
    /// Negation keeps the length and flips both axes.
    /// </summary>
    public static Vector2 GetReverseDirectionVector(this Vector2 _vector)
    {
        return -_vector;
    }

    /// <summary>
    /// [0] is the neighbour turning left (counter clockwise), [1] the one turning right (clockwise).
    /// </summary>
    public static List<GlobalEnum.Direction> GetNeighborDirection(GlobalEnum.Direction _direction)
    {
        List<GlobalEnum.Direction> _neighbor = new List<GlobalEnum.Direction>();
        // None still yields two entries, so callers indexing [0] and [1] never go out of range.
        if (_direction == GlobalEnum.Direction.None)
        {
            _neighbor.Add(GlobalEnum.Direction.None);
            _neighbor.Add(GlobalEnum.Direction.None);
            return _neighbor;
        }

        // Turning Right (0 degrees): +45 snaps to TopRight, and -45 wraps to 315, giving
        // RightBottom.
        float _angle = GetAngleFromDirection(_direction);
        _neighbor.Add(GetDirectionFromVector(GetV2FromAngle(_angle + 45f)));
        _neighbor.Add(GetDirectionFromVector(GetV2FromAngle(_angle - 45f)));
        return _neighbor;
    }

    public static GlobalEnum.Direction GetRandomNeighbor(GlobalEnum.Direction _direction)
    {
        List<GlobalEnum.Direction> _neighbor = GetNeighborDirection(_direction);
        // Integer Random.Range excludes its upper bound, so index 0 or 1 is picked.
        return _neighbor[Random.Range(0, _neighbor.Count)];
    }

    public static Vector2 GetRandomVectorDir()
    {
        // The cast receives only the integers 1 through 8, and the resulting vector follows
        // whichever Direction members hold those values.
        return GetVectorFromDirection((GlobalEnum.Direction)Random.Range(1, 9));
    }

    public static Vector2 GetDirectionV2From2Position(Vector3 _from, Vector3 _to)
    {
        // Z is ignored, and equal points give a zero vector.
        Vector2 _direction = new Vector2(_to.x - _from.x, _to.y - _from.y);
        return _direction.normalized;
    }

    public static Vector2 NormalizeInput(Vector2 _input)
    {
        // Each axis is zeroed on its own before the length check, e.g. (0.05, 1) becomes (0, 1).
        if (Mathf.Abs(_input.x) < INPUT_DEAD_ZONE)
            _input.x = 0;
        if (Mathf.Abs(_input.y) < INPUT_DEAD_ZONE)
            _input.y = 0;

        // Only vectors longer than 1 are rescaled, e.g. (1, 1) becomes about (0.707, 0.707), so a
        // partial tilt keeps its magnitude.
        if (_input.sqrMagnitude > 1f)
            _input = _input.normalized;

        return _input;
    }
    #endregion

    #region ANGLE
    public static float GetAngle(Vector3 _from, Vector3 _to)
    {
        // Uses x and y only, and returns degrees from -180 to 180.
        return Mathf.Atan2(_to.y - _from.y, _to.x - _from.x) * Mathf.Rad2Deg;
    }

    public static Vector2 GetV2FromAngle(float _angle)
    {
        float _radian = _angle * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(_radian), Mathf.Sin(_radian));
    }

    /// <summary>
    /// The float Random.Range includes both bounds.
    /// </summary>
    public static Vector2 GetVectorRandomBetweenDegress(float _minAngle, float _maxAngle)
    {
        return GetV2FromAngle(Random.Range(_minAngle, _maxAngle));
    }
    #endregion

    #region TRANSFORM
    public static void Shake(Transform _target, Vector3 _origin, float _magnitude)
    {
        // The offset is applied to _origin each call rather than accumulated, so repeated calls
        // jitter within _magnitude of it while z stays at the origin's.
        Vector2 _offset = Random.insideUnitCircle * _magnitude;
        _target.localPosition = _origin + new Vector3(_offset.x, _offset.y, 0);
    }
    #endregion

    #region GAME
    public static void BACK_TO_TITLE()
    {
        // Unpauses first, then clears the UI, quits the game and opens the main menu.
        World.PAUSE = false;
        UIManager.REMOVE_ALL_ACTIVE_UI();
        World.GAME.QuitGame();
        UIManager.MAIN_MENU.Call(false);
    }
    #endregion
}
