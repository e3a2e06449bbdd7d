/*
 * Points this object's tk2dCameraAnchor at the shared UI camera: once 0.2 s after Awake, and again
 * on enable if no anchor has been cached yet.
 */
using UnityEngine;

public class UICameraHook : MonoBehaviour
{
    private tk2dCameraAnchor cameraAnchor;

    void Awake()
    {
        Invoke("HookCamera", 0.2f);
    }

    void OnEnable()
    {
        // On first activation OnEnable runs right after Awake, so the hook can be attempted at
        // once and then again by the delayed call.
        if (cameraAnchor == null)
        {
            HookCamera();
        }
    }

    private void HookCamera()
    {
        cameraAnchor = GetComponent<tk2dCameraAnchor>();
        //Check UIManager is not null
        if (UIManager.CAMERA != null && cameraAnchor != null)
        {
            cameraAnchor.AnchorCamera = UIManager.CAMERA;
        }
    }
}
