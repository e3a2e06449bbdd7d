/*
 * Turns this object each frame, while active, using the direction from the target to this object.
 * The look rotation is built with forward as up. Its y component is then moved into z, and x and y
 * are zeroed, so the stored rotation turns only about z.
 */
using UnityEngine;

public class PlayerDirectionHelper : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private bool isActive;

    public void DirectionHelperUpdate()
    {
        if (!isActive)
            return;

        if (target == null)
            return;

        Quaternion look = Quaternion.LookRotation(transform.position - target.position, Vector3.forward);

        look.z = look.y;
        look.y = 0;
        look.x = 0;

        transform.rotation = look;
    }

    /// <summary>
    /// Setting a target also shows and activates the helper.
    /// </summary>
    public void SetTarget(Transform _target)
    {
        this.target = _target;
        Show(true);
    }

    public void Show(bool isShow)
    {
        isActive = isShow;
        gameObject.SetActive(isActive);
    }
}
