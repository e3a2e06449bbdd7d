/*
 * Animates the diagnosis lens overlay. Awake collects child sprites and maps each indicator
 * animator to its SpriteRenderer by index, then puts the lens in its default state. PlayLensAnim
 * and HideLensAnim run timed LeanTween sequences on the panel position, alpha and trail widths,
 * and raise OnLensShowComplete or OnLensHideComplete when they finish. SetZoomDevice turns a score
 * into a dial rotation and a lower blur on the symptom material, which ResetLens restores to its
 * default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Cynobex.SpritedowAnimator;

public class DiagnoseLens : MonoBehaviour
{
    /// <summary>
    /// Default blur; SetZoomDevice subtracts 2 for each score point.
    /// </summary>
    private const int SYMPTOM_BLUR_DEFAULT = 10;
    private const string BLUR_VARIABLE_MATERIAL = "_BlurHQ_Intensity_1";

    /// <summary>
    /// Trail widths: both start at 35, then the top grows to 135 and the bottom to 75 when shown.
    /// </summary>
    private const float DEFAULT_TRAIL_LENGTH = 35f;
    private const float TOP_TRAIL_LENGTH = 135f;
    private const float BOT_TRAIL_LENGTH = 75f;

    /// <summary>
    /// Panel's local position when hidden, and the position it moves to when shown.
    /// </summary>
    private readonly Vector3 DEFAULT_PANEL_POSITION = new Vector3 (33f, 0f, 30f);
    private readonly Vector3 DEST_PANEL_POSITION = new Vector3 (55.5f, 0f, -5f);

    [SerializeField] private GameObject lensPanel;
    [SerializeField] private GameObject zoomControl;
    [SerializeField] private tk2dSlicedSprite trailTop;
    [SerializeField] private tk2dSlicedSprite trailBot;
    [SerializeField] private tk2dSlicedSprite inputArea;
    [SerializeField] private SpriteRenderer frameLeft;
    [SerializeField] private SpriteRenderer frameRight;
    [SerializeField] private SpriteRenderer symptomSprite;
    [SerializeField] private SpriteRenderer lensSprite;
    [SerializeField] private SpriteRenderer zoomDeviceSprite;
    [SerializeField] private SpriteRenderer buttonCueSprite;

    private List<tk2dSlicedSprite> tk2dSpriteList;
    private List<SpriteRenderer> spriteList;

    [SerializeField] private List<SpriteAnimator> indicatorLightList;
    /// <summary>
    /// Aligned by index with indicatorLightList; HideIndicator and ResetIndicatorLight index both
    /// lists with the same counter.
    /// </summary>
    private List<SpriteRenderer> indicatorSpriteList;
    private int indicatorCnt;

    [SerializeField] private Sprite indicatorGreenLight;
    [SerializeField] private Sprite indicatorRedLight;

    [SerializeField] private Material symptomMaterial;
    [SerializeField] private SymptomSpriteDict symptomSpriteDict;

    public EventHandler OnLensShowComplete;
    public EventHandler OnLensHideComplete;

    private void Awake ()
    {
        this.tk2dSpriteList = new List<tk2dSlicedSprite> ();
        this.spriteList = new List<SpriteRenderer> ();
        this.indicatorSpriteList = new List<SpriteRenderer> ();

        // Without an argument, Unity only collects components on active objects.
        var _tempTk2dArray = this.GetComponentsInChildren<tk2dSlicedSprite> ();
        var _tempSprArray = this.GetComponentsInChildren<SpriteRenderer> ();
        int i;

        for (i = 0; i < _tempTk2dArray.Length; i++)
        {
            this.tk2dSpriteList.Add (_tempTk2dArray[i]);
        }

        for (i = 0; i < _tempSprArray.Length; i++)
        {
            this.spriteList.Add (_tempSprArray[i]);
        }

        for (i = 0; i < this.indicatorLightList.Count; i++)
        {
            var _tempSprRend = this.indicatorLightList[i].gameObject.GetComponent<SpriteRenderer> ();
            this.indicatorSpriteList.Add (_tempSprRend);
        }

        // Keeps the symptom sprite out of the general sprite list; its alpha is set separately
        // through SetSymptomAlpha.
        spriteList.Remove (this.symptomSprite);
        // Runs the reset on load so the panel starts hidden, with short trails and default blur.
        this.ResetLens ();
    }

    public void SetSymptom (ChemistSymptomEnum.SymptomID _symptomID)
    {
        this.symptomSprite.sprite = this.symptomSpriteDict[_symptomID];
    }

    public void ResetLens ()
    {
        // tk2d dimensions is a struct property, so it is copied, edited and reassigned, then
        // ForceBuild rebuilds the mesh.
        var _tmpDim = this.trailBot.dimensions;
        _tmpDim.x = DEFAULT_TRAIL_LENGTH;
        this.trailBot.dimensions = _tmpDim;
        this.trailBot.ForceBuild ();

        // The top trail receives the bottom trail's copied dimensions, so both share its height.
        this.trailTop.dimensions = _tmpDim;
        this.trailTop.ForceBuild ();

        this.lensPanel.transform.localPosition = this.DEFAULT_PANEL_POSITION;
        this.zoomControl.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
        this.symptomMaterial.SetFloat (BLUR_VARIABLE_MATERIAL, SYMPTOM_BLUR_DEFAULT);
    }

    public void PlayLensAnim ()
    {
        // All indicators are hidden first so the delayed tweens below can reveal them one at a
        // time.
        this.HideIndicator ();

        LeanTween.value (0f, 1f, 0.2f).setOnUpdate
        (
            (_a) =>
            {
                this.SetPanelAlpha (_a);
            }
        );

        // The trail tweens start only after the 0.3 s move completes, each after a further 0.1 s
        // delay.
        LeanTween.moveLocal (this.lensPanel.gameObject, this.DEST_PANEL_POSITION, 0.3f).setOnComplete 
        (
            () =>
            {
                LeanTween.value (DEFAULT_TRAIL_LENGTH, TOP_TRAIL_LENGTH, 0.2f).setDelay (0.1f).setOnUpdate 
                (
                    (_v) =>
                    {
                        var _tmpDim = this.trailTop.dimensions;
                        _tmpDim.x = _v;
                        this.trailTop.dimensions = _tmpDim;
                        this.trailBot.ForceBuild ();
                    }
                );

                LeanTween.value (DEFAULT_TRAIL_LENGTH, BOT_TRAIL_LENGTH, 0.1f).setDelay (0.1f).setOnUpdate 
                (
                    (_v) =>
                    {
                        var _tmpDim = this.trailBot.dimensions;
                        _tmpDim.x = _v;
                        this.trailBot.dimensions = _tmpDim;
                        this.trailBot.ForceBuild ();
                    }
                );
            }
        );

        LeanTween.value (0f, 1f, 0.1f).setDelay (1.1f).setOnComplete 
        (
            () =>
            {
                this.indicatorLightList[0].gameObject.SetActive (true);
            }
        );

        LeanTween.value (0f, 1f, 0.1f).setDelay (1.2f).setOnComplete 
        (
            () =>
            {
                this.indicatorLightList[1].gameObject.SetActive (true);
            }
        );

        LeanTween.value (0f, 1f, 0.1f).setDelay (1.3f).setOnComplete 
        (
            () =>
            {
                this.indicatorLightList[2].gameObject.SetActive (true);
            }
        );

        // Completes at about 1.3 s, when the second light is already on and before the third
        // light's tween finishes at about 1.4 s.
        LeanTween.value (0f, 1f, 0.1f).setDelay (1.2f).setOnComplete
        (
            () =>
            {
                if (OnLensShowComplete != null)
                {
                    this.OnLensShowComplete (this, EventArgs.Empty);
                }
            }
        );
    }

    public void HideLensAnim ()
    {
        // The hide order is: trails shrink from 0.1 s, the panel moves back and fades from 0.3 s,
        // and the lens and symptom fade from 0.6 s before OnLensHideComplete fires at about 0.8 s.
        LeanTween.value (TOP_TRAIL_LENGTH, DEFAULT_TRAIL_LENGTH, 0.2f).setDelay (0.1f).setOnUpdate 
        (
            (_v) =>
            {
                var _tmpDim = this.trailTop.dimensions;
                _tmpDim.x = _v;
                this.trailTop.dimensions = _tmpDim;
                this.trailBot.ForceBuild ();
            }
        );

        LeanTween.value (BOT_TRAIL_LENGTH, DEFAULT_TRAIL_LENGTH, 0.1f).setDelay (0.1f).setOnUpdate 
        (
            (_v) =>
            {
                var _tmpDim = this.trailBot.dimensions;
                _tmpDim.x = _v;
                this.trailBot.dimensions = _tmpDim;
                this.trailBot.ForceBuild ();
            }
        );

        LeanTween.moveLocal (this.lensPanel.gameObject, this.DEFAULT_PANEL_POSITION, 0.2f).setDelay (0.3f);

        LeanTween.value (1f, 0f, 0.2f).setDelay (0.3f).setOnUpdate 
        (
            (_a) =>
            {
                this.SetPanelAlpha (_a);
            }
        );

        LeanTween.value (1f, 0f, 0.2f).setDelay (0.6f).setOnUpdate
        (
            (_a) =>
            {
                SetLensAlpha (_a);
                SetSymptomAlpha (_a);
            }
        ).setOnComplete
        (
            () =>
            {
                if (OnLensHideComplete != null)
                    this.OnLensHideComplete (this, EventArgs.Empty);
            }
        );
    }

    public void SetLensPosition (Vector3 _pos)
    {
        this.transform.position = _pos;
    }

    public void SetLensAlpha (float _a)
    {
        // A single color, the lens sprite's RGB with the new alpha, is written to every listed
        // renderer, so they all take the lens sprite's tint.
        var _temp = this.lensSprite.color;
        _temp.a = _a;
        this.lensSprite.color = _temp;
        this.buttonCueSprite.color = _temp;
        this.zoomDeviceSprite.color = _temp;

        for (int i = 0; i < this.indicatorSpriteList.Count; i++)
        {
            this.indicatorSpriteList[i].color = _temp;
        }
    }

    public void SetPanelAlpha (float _a)
    {
        // The frames take frameLeft's RGB and both trails take trailTop's RGB; only the alpha
        // comes from the argument.
        var _temp = this.frameLeft.color;
        _temp.a = _a;

        var _temp2 = this.trailTop.color;
        _temp2.a = _a;

        var _temp3 = this.inputArea.color;
        _temp3.a = _a;

        this.frameLeft.color = _temp;
        this.frameRight.color = _temp;
        this.trailTop.color = _temp2;
        this.trailBot.color = _temp2;
        this.inputArea.color = _temp3;
    }

    public void SetSymptomAlpha (float _a = 1f)
    {
        var _temp = this.symptomSprite.color;
        _temp.a = _a;
        this.symptomSprite.color = _temp;
    }

    public void SetZoomDevice (int _score)
    {
        // For example, score 3 rotates the dial 45 degrees and sets blur to 10 - 6 = 4.
        float _angleTemp = _score * 15f;
        zoomControl.transform.localRotation = Quaternion.Euler (0f, 0f, _angleTemp);
        this.symptomMaterial.SetFloat (BLUR_VARIABLE_MATERIAL, SYMPTOM_BLUR_DEFAULT - (_score * 2));
    }

    private void HideIndicator ()
    {
        this.indicatorCnt = 0;

        for (int i = 0; i < this.indicatorLightList.Count; i++)
        {
            this.indicatorSpriteList[i].sprite = this.indicatorGreenLight;
            this.indicatorLightList[i].gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// _idx must be a valid index into indicatorLightList; the animator plays from frame 0 and
    /// repeats.
    /// </summary>
    public void PlayRedIndicator (int _idx)
    {
        this.indicatorLightList[_idx].PlayStartingAtFrame (0, true, false, LoopType.repeat);
    }

    public void ResetIndicatorLight ()
    {
        // Shows every light again with the green sprite, undoing both HideIndicator and any red
        // playback sprite.
        for (int i = 0; i < this.indicatorSpriteList.Count; i++)
        {
            this.indicatorSpriteList[i].sprite = indicatorGreenLight;
            this.indicatorLightList[i].gameObject.SetActive (true);
        }
    }
}
