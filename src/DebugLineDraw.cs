/*
 * Draws the outline of this object's 2D collider as a gizmo, also in edit mode. It handles only
 * box and circle colliders and restores the previous gizmo color afterwards.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class DrawColliders : MonoBehaviour
{
    public bool AlwaysShowCollider = true;
    public Color GizmoColor = Color.red;

    private Collider2D _colliders;
    private BoxCollider2D _boxTemp;
    private CircleCollider2D _circleTemp;

    private Color _prevColor;

    private void OnDrawGizmos()
    {
        // The collider is looked up on every draw, so adding or removing a collider in the editor
        // shows up at once.
        _colliders = GetComponent<Collider2D>();

        if (_colliders == null)
            return;

        if (AlwaysShowCollider)
        {
            _prevColor = Gizmos.color;
            Gizmos.color = GizmoColor;
            Collider2D col = _colliders;

            if (col.enabled == false)
                return;

            if ((_boxTemp = col as BoxCollider2D) != null)
            {
                // The offset is turned into world space so the cube sits where the collider is;
                // the size is drawn as stored.
                Gizmos.DrawWireCube(transform.TransformPoint(_boxTemp.offset), _boxTemp.size);
            }
            else if ((_circleTemp = col as CircleCollider2D) != null)
            {
                Gizmos.DrawWireSphere(transform.TransformPoint(_circleTemp.offset), _circleTemp.radius);
            }

            Gizmos.color = _prevColor;
        }
    }
}
