/*
 * Runs the fast-travel menu. Call hides the layouts and turns on the two virtual cameras, then
 * shows the route list a moment later and wires each route button to OnFastTravelRouteSelect.
 * Choosing a route stores its position and field in destPoint and destFieldID. It then hides the
 * game HUD and starts a screen transition that runs GoToDestination as its callback. ReturnToGame
 * is hooked to the fade-out end, and it restores the HUD and closes the menu through Remove.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class FastTravelUI : ChemistCustomUI
{
    private FastTravelLayout fastTravelLayout;

    private CookingUIState cookingUIState;
    private RecipeLayout recipeLayout;
    private CookingLayout cookingLayout;

    private ChemistButtonLayoutData shopConfirmationLayout;
    private ChemistButtonLayoutData quitConfirmationLayout;

    [SerializeField] private CinemachineVirtualCamera shopVcam;
    [SerializeField] private CinemachineVirtualCamera shopUIVcam;
    private bool followMC = false;
    
    [SerializeField] private AudioEnum.SFXID shopSFX;
    [SerializeField] private AudioEnum.SFXID notEnoughMoneySFX;

    private Vector3 destPoint;
    private GlobalEnum.FieldID destFieldID;

    private enum CookingUIState
    {
        RECIPE = 0,
        COOKING = 1,
    }

    #region Core
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        SetTravelLayout();
    }
    #endregion

    #region Function
    public void Call(List<FastTravelDummy> _fastTravelList)
    {
        base.Call(true);
        HideLayout(-1);
        ActivateCamera();

        // The tweened value is unused; the tween only acts as a 0.4 second delay before the list
        // is filled and shown.
        LeanTween.value(0, 1, 0.4f).setOnComplete(()=> {
            ShowLayout(-1);
            fastTravelLayout.SetFastTravelList(_fastTravelList);
            RefreshTravelLayout();
            Chemist_SFX.PLAY_SFX_UI(shopSFX);
        });
    }

    override protected void Remove()
    {
        HideLayout(-1);
        DeactivateCamera();

        // Layouts and cameras go off at once, but base.Remove runs only when this empty tween
        // finishes 0.35 seconds later.
        LeanTween.value(0, 1, 0.35f).setOnComplete(() => {
            base.Remove();
        });
    }

    private void SetTravelLayout()
    {
        // Layout 0 must be a FastTravelLayout; the cast throws an InvalidCastException if another
        // layout type sits at that ID.
        fastTravelLayout = (FastTravelLayout)GetLayoutByID(0);
    }

    private void RefreshTravelLayout()
    {
        // Only the buttons in column 0 get the route handler, and assigning it replaces any
        // handler bound by an earlier Call.
        for(int i=0; i<fastTravelLayout.row; i++)
        {
            FastTravelButton b = (FastTravelButton)fastTravelLayout.GetButtonByPosition(0, i);
            b.OnButtonExecuted = OnFastTravelRouteSelect;
        }
    }

    private void OnFastTravelRouteSelect(object s, EventArgs e)
    {
        FastTravelButton b = (FastTravelButton)s;

        destPoint = b.GetTravelData.position;
        destFieldID = b.GetTravelData.fieldID;

        // The panel is moved off screen rather than closed, so it stays alive until ReturnToGame
        // calls Remove after the transition.
        transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        UIManager.GAME_HUD.Hide(() => 
        {
            UIManager.TRANSITION.AfterFadeOut += ReturnToGame;
            UIManager.TRANSITION.Call(GoToDestination, 1f, 1f, 3f, true);
        });

    }

    private void GoToDestination()
    {
        DeactivateCamera();

        PlayerCharacter pl = (PlayerCharacter)World.GET_PLAYER;
        if (pl != null)
        {
            pl.SetPosition(destPoint);
        }

        //change weather
        GlobalEnum.MapRegion tempMapRegion = GlobalEnum.MapRegion.CITY;
        switch (destFieldID)
        {
            case GlobalEnum.FieldID.GENERAL_FIELD_1:
                tempMapRegion = GlobalEnum.MapRegion.PLAINS;
                break;
            case GlobalEnum.FieldID.FOREST_FIELD_1:
                tempMapRegion = GlobalEnum.MapRegion.FOREST;
                break;
            case GlobalEnum.FieldID.SNOW_FIELD_1:
                tempMapRegion = GlobalEnum.MapRegion.SNOW;
                break;
            case GlobalEnum.FieldID.DESERT_FIELD_1:
                tempMapRegion = GlobalEnum.MapRegion.DESERT;
                break;
        }
        // SelectedMapRegion is read before SET_NEW_REGION overwrites it, so the weather change
        // receives the old region and then the new one. For example, FOREST_FIELD_1 passes the
        // current region and FOREST; field IDs without a case pass CITY.
        WeatherManager.CHANGE_WEATHER_REGION(RegionDataManager.SelectedMapRegion, tempMapRegion);
        RegionDataManager.SET_NEW_REGION(tempMapRegion);

        //update area info
        if (UIManager.GAME_HUD != null)
        {
            UIManager.GAME_HUD.GetAreaInfoHUD.Call(destFieldID);
        }
        // Weapons are restricted only when the new region is CITY, which includes every field ID
        // not named in the switch.
        UIManager.GAME_HUD.RestrictWeapon(RegionDataManager.SelectedMapRegion == GlobalEnum.MapRegion.CITY);

        //check achievement
        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FAST_TRAVEL, 1);
    }

    private void ReturnToGame()
    {
        UIManager.GAME_HUD.Show();
        Remove();
    }

    #endregion

    #region Vcam
    private void ActivateCamera()
    {
        shopVcam.gameObject.SetActive(true);
        shopUIVcam.gameObject.SetActive(true);

        // The follow target is assigned only while shopVcam has none, and both cameras then follow
        // the same player transform.
        if (shopVcam.m_Follow == null)
        {
            MainCharacter mc = World.GET_PLAYER;
            if (mc != null)
            {
                shopVcam.m_Follow = mc.transform;
                shopUIVcam.m_Follow = mc.transform;
            }
        }
    }

    private void DeactivateCamera()
    {
        shopVcam.gameObject.SetActive(false);
        shopUIVcam.gameObject.SetActive(false);
    }
    #endregion

}
