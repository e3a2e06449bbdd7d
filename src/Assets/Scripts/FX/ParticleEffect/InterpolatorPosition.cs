/*
 * Places this object between StartPosition and EndPosition by the given value, which may overshoot
 * either end.
 */
using UnityEngine;

namespace AZR
{
    public class InterpolatorPosition : MonoBehaviour
    {
        public Vector3 StartPosition;
        public Vector3 EndPosition;

        internal void Apply(float _value)
        {
            transform.localPosition = Vector3.LerpUnclamped(StartPosition, EndPosition, _value);
        }
    }
}
