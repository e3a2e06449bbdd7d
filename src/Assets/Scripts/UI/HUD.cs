/*
 * Owns the in-game HUD: serialized references to bars, counters, minimap, clock, quest and tool
 * widgets, plus five parents (three HUD groups and two black bars) that slide on or off screen.
 * Refresh reinitialises the widgets from game state, and HUDUpdate is the per-frame tick that
 * drives bar warnings and the minimap. Show and Hide tween the groups and black bars over 0.2 s.
 * ForceShow, ForceHide and ForceBlackbar place them instantly and also set their active flags. The
 * active field records the intended visibility and is set when a tween starts, not when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using GlobalEnum;

public class HUD : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of every Show and Hide slide, applied to the HUD groups as well as the
    /// black bars.
    /// </summary>
    private const float BLACKBAR_MOVEMENT_DELAY = 0.2f;
    /// <summary>
    /// Offset for hidden groups: the top groups go to +240 local Y and the bottom-left group to
    /// -240.
    /// </summary>
    private const float HUD_HIDE_POSITION = 240;
    /// <summary>
    /// Period in seconds of the warningDelay countdown shared by both bars.
    /// </summary>
    private const float HUD_BAR_WARNING_DELAY = 0.2f;

    /// <summary>
    /// Counts down each frame and is reset to HUD_BAR_WARNING_DELAY once it reaches zero or below.
    /// It starts at 0, so the first update resets it.
    /// </summary>
    private float warningDelay;
    #region HUD Components
    [SerializeField]
    private ChemistBarHUD hpBar;
    [SerializeField]
    private ChemistBarHUD staminaBar;
    [SerializeField]
    private ReputationHUD reputationHUD;
    [SerializeField]
    private BadgeHUD badgeHUD;
    [SerializeField]
    private TimeUI timeUI;
    [SerializeField]
    private MiniMap miniMap;
    [SerializeField]
    private ChemistUpdateableNumberUI goldUI;
    [SerializeField]
    private ChemistUpdateableNumberUI woodUI;
    [SerializeField]
    private ChemistUpdateableNumberUI stoneUI;
    [SerializeField]
    private ToolsHUDUI toolsHUD;
    [SerializeField]
    private GameObject weaponRestriction;
    [SerializeField]
    private AreaInfoHUD areaInfoHUD;
    [SerializeField]
    private QuestHUD questHUD;
    #endregion
    #region HUD Parents
    [SerializeField]
    private GameObject topBlackBar;
    [SerializeField]
    private GameObject botBlackBar;
    [SerializeField]
    private GameObject topLeftHUDParent;
    [SerializeField]
    private GameObject topRightHUDParent;
    [SerializeField]
    private GameObject botLeftHUDParent;
    #endregion

    #region HUD Indicator
    /// <summary>
    /// Set immediately by Show, Hide and the Force methods, and read through isActive.
    /// </summary>
    private bool active = false;
    #endregion

    [SerializeField]
    private DogNeedsHint dogNeedsHint;

    #region General
    public void Init()
    {
        // Each call adds one more subscription, so calling Init twice would run OnLanguageChange
        // twice per language change.
        LocalizationManager.OnLocalizeEvent += OnLanguageChange;
    }

    public void Refresh()
    {
        hpBar.Init();
        staminaBar.Init();
        questHUD.ReloadQuestHUD();
        miniMap.ReloadMinimap();
        // Only these three tool types are pushed to the tools HUD, and the loop bound of 3 matches
        // the list length.
        List<WeaponTypeEnum> _tools = new List<WeaponTypeEnum>();
        _tools.Add(WeaponTypeEnum.SICKLE);
        _tools.Add(WeaponTypeEnum.AXE);
        _tools.Add(WeaponTypeEnum.HAMMER);
        for (int i = 0; i < 3; i++)
        {
            var _type = _tools[i];
            toolsHUD.UpdateTools(_type, ChemistUpgradeManager.GetToolsLevel(_type));
        }
        timeUI.SetDate();
        reputationHUD.Refresh();
        badgeHUD.Refresh();
        dogNeedsHint.Init();
    }

    public void HUDUpdate()
    {
        HUDBarUpdateManager();
        miniMap.MiniMapUpdate();
    }

    private void HUDBarUpdateManager()
    {
        // Both bars get the countdown value every frame, including the frame where it drops to
        // zero or below, before it resets. At 60 fps (deltaTime about 0.0167) that non-positive
        // value arrives about every 12 frames.
        warningDelay -= Time.deltaTime;

        hpBar.BarHUDUpdate(warningDelay);
        staminaBar.BarHUDUpdate(warningDelay);

        if (warningDelay <= 0)
            warningDelay = HUD_BAR_WARNING_DELAY;
    }

    public void Show()
    {
        // The flag flips at once, while the slide takes 0.2 s.
        active = true;
        LeanTween.moveLocalY(topLeftHUDParent.gameObject, 0, BLACKBAR_MOVEMENT_DELAY);
        LeanTween.moveLocalY(topRightHUDParent.gameObject, 0, BLACKBAR_MOVEMENT_DELAY);
        LeanTween.moveLocalY(botLeftHUDParent.gameObject, 0, BLACKBAR_MOVEMENT_DELAY);
        // Shown layout: groups at local Y 0, black bars at +60 and -60.
        LeanTween.moveLocalY(topBlackBar.gameObject, 60, BLACKBAR_MOVEMENT_DELAY);
        // The ticket checks wait for the bottom bar's tween, which ends together with the others
        // because all share the same duration.
        LeanTween.moveLocalY(botBlackBar.gameObject, -60, BLACKBAR_MOVEMENT_DELAY).setOnComplete(() =>
        {
            questHUD.CheckNextTicket();
            questHUD.CheckNextTicket2();
            miniMap.CheckNextTicket();
        });
    }

    public void Hide(Action _function = null)
    {
        active = false;
        LeanTween.moveLocalY(topLeftHUDParent.gameObject, HUD_HIDE_POSITION, BLACKBAR_MOVEMENT_DELAY);
        LeanTween.moveLocalY(topRightHUDParent.gameObject, HUD_HIDE_POSITION, BLACKBAR_MOVEMENT_DELAY);
        LeanTween.moveLocalY(botLeftHUDParent.gameObject, -HUD_HIDE_POSITION, BLACKBAR_MOVEMENT_DELAY);
        // Hidden layout: black bars collapse to Y 0 and the groups move out by HUD_HIDE_POSITION.
        LeanTween.moveLocalY(topBlackBar.gameObject, 0, BLACKBAR_MOVEMENT_DELAY);
        // If _function is given it runs once the slide ends; null skips it.
        LeanTween.moveLocalY(botBlackBar.gameObject, 0, BLACKBAR_MOVEMENT_DELAY).setOnComplete(() =>
        {
            if (_function != null)
                _function();
        });
    }

    public void ForceHide()
    {
        // Uses the same end positions as Hide but applies them instantly with no callback; only Y
        // changes, and X and Z are kept.
        Vector3 _tmpTopLeftPosition = topLeftHUDParent.transform.localPosition;
        _tmpTopLeftPosition.y = HUD_HIDE_POSITION;
        Vector3 _tmpTopRightPosition = topRightHUDParent.transform.localPosition;
        _tmpTopRightPosition.y = HUD_HIDE_POSITION;
        Vector3 _tmpBlackBarTopPosition = topBlackBar.transform.localPosition;
        _tmpBlackBarTopPosition.y = 0;
        Vector3 _tmpBlackBarBotPosition = botBlackBar.transform.localPosition;
        _tmpBlackBarBotPosition.y = 0;
        Vector3 _tmpBotLeftPosition = botLeftHUDParent.transform.localPosition;
        _tmpBotLeftPosition.y = -HUD_HIDE_POSITION;

        topLeftHUDParent.transform.localPosition = _tmpTopLeftPosition;
        topRightHUDParent.transform.localPosition = _tmpTopRightPosition;
        topBlackBar.transform.localPosition = _tmpBlackBarTopPosition;
        botBlackBar.transform.localPosition = _tmpBlackBarBotPosition;
        botLeftHUDParent.transform.localPosition = _tmpBotLeftPosition;

        // Show and Hide never call SetActive, so after this the parents stay inactive until
        // ForceShow or ForceBlackbar reactivates them.
        topLeftHUDParent.gameObject.SetActive(false);
        topRightHUDParent.gameObject.SetActive(false);
        topBlackBar.SetActive(false);
        botBlackBar.SetActive(false);
        botLeftHUDParent.SetActive(false);

        active = false;
    }

    public void ForceShow()
    {
        // Reaches Show's end positions instantly, but skips the quest and minimap ticket checks
        // that Show runs on completion.
        Vector3 _tmpTopLeftPosition = topLeftHUDParent.transform.localPosition;
        _tmpTopLeftPosition.y = 0;
        Vector3 _tmpTopRightPosition = topRightHUDParent.transform.localPosition;
        _tmpTopRightPosition.y = 0;
        Vector3 _tmpBlackBarTopPosition = topBlackBar.transform.localPosition;
        _tmpBlackBarTopPosition.y = 60;
        Vector3 _tmpBlackBarBotPosition = botBlackBar.transform.localPosition;
        _tmpBlackBarBotPosition.y = -60;
        Vector3 _tmpBotLeftPosition = botLeftHUDParent.transform.localPosition;
        _tmpBotLeftPosition.y = 0;

        topLeftHUDParent.transform.localPosition = _tmpTopLeftPosition;
        topRightHUDParent.transform.localPosition = _tmpTopRightPosition;
        topBlackBar.transform.localPosition = _tmpBlackBarTopPosition;
        botBlackBar.transform.localPosition = _tmpBlackBarBotPosition;
        botLeftHUDParent.transform.localPosition = _tmpBotLeftPosition;

        topLeftHUDParent.gameObject.SetActive(true);
        topRightHUDParent.gameObject.SetActive(true);
        topBlackBar.SetActive(true);
        botBlackBar.SetActive(true);
        botLeftHUDParent.SetActive(true);

        active = true;
    }

    public void ForceBlackbar()
    {
        // Uses the same positions as ForceHide, but all five parents stay active and active is set
        // to false.
        Vector3 _tmpTopLeftPosition = topLeftHUDParent.transform.localPosition;
        _tmpTopLeftPosition.y = HUD_HIDE_POSITION;
        Vector3 _tmpTopRightPosition = topRightHUDParent.transform.localPosition;
        _tmpTopRightPosition.y = HUD_HIDE_POSITION;
        Vector3 _tmpBlackBarTopPosition = topBlackBar.transform.localPosition;
        _tmpBlackBarTopPosition.y = 0;
        Vector3 _tmpBlackBarBotPosition = botBlackBar.transform.localPosition;
        _tmpBlackBarBotPosition.y = 0;
        Vector3 _tmpBotLeftPosition = botLeftHUDParent.transform.localPosition;
        _tmpBotLeftPosition.y = -HUD_HIDE_POSITION;

        topLeftHUDParent.transform.localPosition = _tmpTopLeftPosition;
        topRightHUDParent.transform.localPosition = _tmpTopRightPosition;
        topBlackBar.transform.localPosition = _tmpBlackBarTopPosition;
        botBlackBar.transform.localPosition = _tmpBlackBarBotPosition;
        botLeftHUDParent.transform.localPosition = _tmpBotLeftPosition;

        topLeftHUDParent.gameObject.SetActive(true);
        topRightHUDParent.gameObject.SetActive(true);
        topBlackBar.SetActive(true);
        botBlackBar.SetActive(true);
        botLeftHUDParent.SetActive(true);

        active = false;
    }

    private void OnLanguageChange()
    {
        timeUI.OnLanguageChange();
        questHUD.OnLanguageChange();
    }

    public void RestrictWeapon(bool _temp)
    {
        // True shows the weaponRestriction object and false hides it.
        weaponRestriction.SetActive(_temp);
    }
    #endregion

    #region GETTER
    public TimeUI GetTimeUI
    {
        get { return timeUI; }
    }

    public ToolsHUDUI GetToolsHUD
    {
        get { return toolsHUD; }
    }

    public AreaInfoHUD GetAreaInfoHUD
    {
        get { return areaInfoHUD; }
    }

    public MiniMap GetMiniMap
    {
        get { return miniMap; }
    }

    public ChemistBarHUD GetHpBarHUD
    {
        get { return hpBar; }
    }

    public ChemistBarHUD GetStaminaBarHUD
    {
        get { return staminaBar; }
    }

    public ChemistUpdateableNumberUI GetGoldUI
    {
        get { return goldUI; }
    }

    public ChemistUpdateableNumberUI GetStoneUI
    {
        get { return stoneUI; }
    }

    public ChemistUpdateableNumberUI GetWoodUI
    {
        get { return woodUI; }
    }

    public QuestHUD GetQuestHUD
    {
        get { return questHUD; }
    }

    public GameObject GetLeftTop
    {
        get { return topLeftHUDParent; }
    }

    public GameObject GetLeftBot
    {
        get { return botLeftHUDParent; }
    }

    /// <summary>
    /// Reflects the last Show, Hide or Force call, even while a tween is still running.
    /// </summary>
    public bool isActive
    {
        get { return active; }
    }

    #endregion
}
