/*
 * Probes around a character with circle casts to find blocked directions. CheckPossibleToMove
 * casts along one of eight directions, chosen by index into DIRECTIONS. It adds that direction to
 * listRestrictedToMoved when something solid is hit and removes it otherwise. Hits on triggers and
 * on the character's own colliders are ignored. For a flying character the obstacle layer can be
 * dropped from the mask, and GET_POSSIBLE_DIRECTION_WITH_DISTANCE picks the first of four sides
 * whose opposite direction is clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaycastCharacterCircle : MonoBehaviour
{
    /// <summary>
    /// The order fixes what CheckPossibleToMove's index means: 0 is Top, and the indices go
    /// clockwise to 7, LeftTop.
    /// </summary>
    private static readonly GlobalEnum.Direction[] DIRECTIONS =
    {
        GlobalEnum.Direction.Top,
        GlobalEnum.Direction.TopRight,
        GlobalEnum.Direction.Right,
        GlobalEnum.Direction.RightBottom,
        GlobalEnum.Direction.Bottom,
        GlobalEnum.Direction.BottomLeft,
        GlobalEnum.Direction.Left,
        GlobalEnum.Direction.LeftTop
    };

    private MainCharacter chara;
    private int defaultLayerMask;
    private int layerMask;
    private float rayDistance;
    private float radius;

    private List<GlobalEnum.Direction> listRestrictedToMoved = new List<GlobalEnum.Direction>();

    public void Init(int _layerMask, float _rayDistance, MainCharacter _chara, float _radius)
    {
        defaultLayerMask = _layerMask;
        layerMask = _layerMask;
        rayDistance = _rayDistance;
        chara = _chara;
        radius = _radius;
        listRestrictedToMoved.Clear();
    }

    public void SetListLayerCanBeHit(bool _isFlying)
    {
        if (_isFlying)
        {
            // Clears only the obstacle layer's bit and keeps the rest of the default mask.
            layerMask = defaultLayerMask & ~(1 << LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES));
        }
        else
        {
            layerMask = defaultLayerMask;
        }
    }

    public void CheckPossibleToMove(int _index)
    {
        GlobalEnum.Direction _dir = DIRECTIONS[_index];
        bool _isBlocked = IsRayCircleCollideWithObject(GetVector(_dir), rayDistance, _index);

        if (_isBlocked)
        {
            // The Contains check keeps each direction in the list at most once.
            if (!listRestrictedToMoved.Contains(_dir))
            {
                listRestrictedToMoved.Add(_dir);
            }
        }
        else
        {
            listRestrictedToMoved.Remove(_dir);
        }
    }

    public bool IsRayCircleCollideWithObject(Vector2 _direction, float _distance, int _index)
    {
        // A null character or a zero direction counts as not blocked.
        if (chara == null || _direction == Vector2.zero)
        {
            return false;
        }

        // The cast uses the character's radius, so a gap narrower than the body counts as blocked
        // even where a thin ray would pass.
        RaycastHit2D[] _hits = Physics2D.CircleCastAll(chara.POSITION, radius, _direction.normalized, _distance, layerMask);
        for (int i = 0; i < _hits.Length; i++)
        {
            if (_hits[i].collider == null || _hits[i].collider.isTrigger)
            {
                continue;
            }

            if (_hits[i].collider.transform.IsChildOf(chara.transform))
            {
                continue;
            }

            return true;
        }

        return false;
    }

    public GlobalEnum.Direction GET_POSSIBLE_DIRECTION_WITH_DISTANCE(float _distance)
    {
        GlobalEnum.Direction[] _candidates =
        {
            GlobalEnum.Direction.Top,
            GlobalEnum.Direction.Right,
            GlobalEnum.Direction.Left,
            GlobalEnum.Direction.Bottom
        };

        for (int i = 0; i < _candidates.Length; i++)
        {
            // The cast goes opposite to the candidate: Top is returned when the downward cast is
            // clear. The array order sets the priority Top, Right, Left, Bottom, and None is
            // returned when all four are blocked.
            Vector2 _standSide = -GetVector(_candidates[i]);
            if (!IsRayCircleCollideWithObject(_standSide, _distance, i))
            {
                return _candidates[i];
            }
        }

        return GlobalEnum.Direction.None;
    }

    private Vector2 GetVector(GlobalEnum.Direction _dir)
    {
        switch (_dir)
        {
            case GlobalEnum.Direction.Top: return new Vector2(0f, 1f);
            // The diagonals are normalized so all eight vectors have length 1.
            case GlobalEnum.Direction.TopRight: return new Vector2(1f, 1f).normalized;
            case GlobalEnum.Direction.Right: return new Vector2(1f, 0f);
            case GlobalEnum.Direction.RightBottom: return new Vector2(1f, -1f).normalized;
            case GlobalEnum.Direction.Bottom: return new Vector2(0f, -1f);
            case GlobalEnum.Direction.BottomLeft: return new Vector2(-1f, -1f).normalized;
            case GlobalEnum.Direction.Left: return new Vector2(-1f, 0f);
            case GlobalEnum.Direction.LeftTop: return new Vector2(-1f, 1f).normalized;
        }
        return Vector2.zero;
    }

    public List<GlobalEnum.Direction> ListRestrictedToMoved { get { return listRestrictedToMoved; } }
}
