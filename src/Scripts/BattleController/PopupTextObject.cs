/*
 * A pooled popup text object that keeps a reference to its PopupTextPoolingController once
 * SetController is called.
 */
using UnityEngine;

public class PopupTextObject : MonoBehaviour
{
    private PopupTextPoolingController controller = null;

    public void SetController(PopupTextPoolingController c)
    {
        controller = c;
    }
}
