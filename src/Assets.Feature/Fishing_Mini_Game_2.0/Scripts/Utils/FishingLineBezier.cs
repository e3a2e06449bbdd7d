/*
 * Rebuilds a three-point quadratic Bezier curve into a LineRenderer on every LateUpdate, also
 * while in the editor, so the line follows its transforms as they move. Show and Hide toggle the
 * whole object but always leave the renderer disabled; it is switched on only through
 * ShowLineRenderer. Reset repositions the two attached parts and sets the color fully to colorB.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class FishingLineBezier : MonoBehaviour
{
    /// <summary>
    /// Number of steps t takes from 0 to 1; zero makes the step infinite, so only the t = 0 point
    /// is sampled.
    /// </summary>
    public int vertexCount = 12;
    public Transform point1, point2, point3;
    private Color colorA = new Color(1, 0, 0);
    private Color colorB = new Color(1, 1, 1);
    public LineRenderer lineRenderer;
    public Material mat;


    [Header("Parts")]
    public FishingLineStart lineStart;
    public FishingLineCenter lineCenter;

    private Color currentColor;

    #region world

    private void LateUpdate()
    {
        this.CreateLineRenderer();
    }

    #endregion

    #region public

    [ContextMenu("Show")]
    public void Show()
    {
        if(this.lineRenderer.material != this.mat)
        {
            this.lineRenderer.material = this.mat;
        }

        this.gameObject.SetActive(true);
        this.ShowLineRenderer(false);
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        this.gameObject.SetActive(false);
        this.ShowLineRenderer(false);
    }


    public void Reset()
    {
        this.lineStart.AdjustPosition();
        this.lineCenter.AdjustPosition();
        this.UpdateColor(1f);
    }

    public void ShowLineRenderer(bool flag) => this.lineRenderer.enabled = flag;

    #endregion

    #region call

    public void UpdateColor(float t)
    {
        // t is the lerp fraction, so 0 gives colorA (red) and 1 gives colorB (white); Color.Lerp
        // clamps values outside 0..1.
        this.currentColor = Color.Lerp(this.colorA, this.colorB, t / 1f);
        lineRenderer.startColor = this.currentColor;
        lineRenderer.endColor = this.currentColor;
    }

    private void CreateLineRenderer()
    {
        List<Vector3> prl = new List<Vector3>();

        float t = 0;

        while (t <= 1)
        {
            // De Casteljau evaluation: lerping between the two edge lerps gives the curve point,
            // e.g. points (0,0), (2,2), (4,0) at t = 0.5 give y1 = (1,1), y2 = (3,1), z = (2,1).
            Vector3 y1 = Vector3.Lerp(this.point1.position, this.point2.position, t);
            Vector3 y2 = Vector3.Lerp(this.point2.position, this.point3.position, t);

            Vector3 z = Vector3.Lerp(y1, y2, t);

            prl.Add(z);

            t += (1f / this.vertexCount);
        }

        // positionCount is set first so the renderer is sized to the array passed to SetPositions.
        this.lineRenderer.positionCount = prl.Count;
        this.lineRenderer.SetPositions(prl.ToArray());
    }

    #endregion

}
