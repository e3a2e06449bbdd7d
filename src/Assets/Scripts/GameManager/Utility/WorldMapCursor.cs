using System.Collections.Generic;
using UnityEngine;
using TMPro;

//Cursor of the world map : moves freely, snaps to the pins and shows their info above it
public class WorldMapCursor : MonoBehaviour
{
    private const float BLINK_SPEED = 4f;
    private const float SNAP_SCALE = 1.2f;

    [SerializeField] private tk2dBaseSprite cursorSprite;
    [SerializeField] private GameObject infoContainer;
    [SerializeField] private tk2dSlicedSprite infoBG;
    [SerializeField] private TextMeshProUGUI infoTxt;
    [SerializeField] private Vector2 infoPadding = new Vector2(8f, 6f);

    private bool _onSnap;
    private MapMarker pin;
    private float timeElapsed;

    //Free cursor, no pin
    public void SetDefault()
    {
        _onSnap = false;
        pin = null;
        timeElapsed = 0f;

        cursorSprite.transform.localScale = StaticParameter.VECTOR_ONE;
        infoContainer.SetActive(false);
    }

    //Snap to the pins (the first is the one under the cursor), their info one a line
    public void Snap(List<MapMarker> _pinList)
    {
        if (_pinList == null || _pinList.Count <= 0) return;

        pin = _pinList[0];
        _onSnap = true;

        Vector3 _position = pin.transform.localPosition;
        _position.z = transform.localPosition.z;
        transform.localPosition = _position;

        List<string> _infoList = new List<string>();
        for (int i = 0; i < _pinList.Count; i++)
        {
            _infoList.Add(_pinList[i].GetMarkerInfo);
        }
        infoTxt.text = string.Join("\n", _infoList);

        Vector2 _dimensions = infoBG.dimensions;
        _dimensions.x = infoTxt.preferredWidth + infoPadding.x * 2;
        _dimensions.y = infoTxt.preferredHeight + infoPadding.y * 2;
        infoBG.dimensions = _dimensions;

        infoContainer.SetActive(true);
    }

    public void MapCursorUpdate()
    {
        timeElapsed += Time.unscaledDeltaTime;

        float _scale = 1f;
        if (_onSnap)
        {
            _scale = 1f + (SNAP_SCALE - 1f) * Mathf.Abs(Mathf.Sin(timeElapsed * BLINK_SPEED));
        }
        cursorSprite.transform.localScale = new Vector3(_scale, _scale, 1f);
    }

    public MapMarker GetPin { get { return pin; } }
    public bool onSnap { get { return _onSnap; } }

    //the size of the info box around the cursor, to keep it inside the screen
    public float GetInfoMinWidth { get { return infoBG.dimensions.x / 2 - infoContainer.transform.localPosition.x; } }
    public float GetInfoMaxWidth { get { return infoBG.dimensions.x / 2 + infoContainer.transform.localPosition.x; } }
    public float GetInfoHeight { get { return infoContainer.transform.localPosition.y + infoBG.dimensions.y; } }
}
