using UnityEngine;

//A pin of the world map : the map cursor snaps to it and shows its info
public class MapMarker : MonoBehaviour
{
    private readonly Vector3 SNAP_SCALE = new Vector3(1.2f, 1.2f, 1f);

    [SerializeField] protected tk2dBaseSprite markerIcon;
    [SerializeField] protected Vector2 markerSize = new Vector2(16f, 16f);

    protected string markerInfo = "";
    protected bool isEnable = true;

    public virtual void Show()
    {
        gameObject.SetActive(true);
        RefreshMarkerInfo();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    //The position (local, on the map) is on this pin
    public bool CollideWithPin(Vector3 _position)
    {
        if (!gameObject.activeInHierarchy) return false;

        Vector3 _pinPosition = transform.localPosition;
        return Mathf.Abs(_position.x - _pinPosition.x) <= markerSize.x / 2
            && Mathf.Abs(_position.y - _pinPosition.y) <= markerSize.y / 2;
    }

    public virtual void OnSnapEnter()
    {
        transform.localScale = SNAP_SCALE;
    }

    public virtual void OnSnapExit()
    {
        transform.localScale = StaticParameter.VECTOR_ONE;
    }

    //The name of the place of the pin, in the current language
    public virtual void RefreshMarkerInfo()
    {
        markerInfo = FungsiJagat.GetLocalizeText("Location/" + gameObject.name);
    }

    public Vector2 GetMarkerSize { get { return markerSize; } }

    public string GetMarkerInfo
    {
        get
        {
            if (markerInfo == "") RefreshMarkerInfo();
            return markerInfo;
        }
    }

    public bool enable
    {
        set
        {
            isEnable = value;
            if (markerIcon != null)
            {
                markerIcon.color = value ? StaticParameter.DEFAULT_COLOR : StaticParameter.DISABLE_UI_COLOR;
            }
        }
    }
}
