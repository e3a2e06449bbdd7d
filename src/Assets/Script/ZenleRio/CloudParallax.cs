/*
 * Moves two cloud objects along local x by speed units per real-time second, each jumping back to
 * START_X once its x reaches DEST_X.
 */
using UnityEngine;

public class CloudParallax : MonoBehaviour
{
    [SerializeField] private GameObject cloud_1;
    [SerializeField] private GameObject cloud_2;

    [SerializeField] private float START_X;
    [SerializeField] private float DEST_X;
    [SerializeField] private float speed;

    private void LateUpdate()
    {
        Vector3 pos_1 = cloud_1.transform.localPosition;
        Vector3 pos_2 = cloud_2.transform.localPosition;

        // Unscaled time keeps the clouds moving while Time.timeScale is 0, as in a paused menu.
        var _speed = Time.unscaledDeltaTime * speed;

        pos_1.x += _speed;
        if (pos_1.x >= DEST_X)
        {
            pos_1.x = START_X;
        }

        pos_2.x += _speed;
        if (pos_2.x >= DEST_X)
        {
            pos_2.x = START_X;
        }

        cloud_1.transform.localPosition = pos_1;
        cloud_2.transform.localPosition = pos_2;
    }
}
