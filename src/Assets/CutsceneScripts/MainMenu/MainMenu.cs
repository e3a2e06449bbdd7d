/*
 * Runs the title screen as a state machine over layouts whose IDs equal the MainMenuState values.
 * The first Call starts an intro built from chained tween callbacks: a one-second wait, logo
 * fades, then a sky tween, the menu sliding into place and the banner animations, after which
 * controls unlock in MAIN_MENU. The trailer path (PlayVideo) ends in the same animation when the
 * video finishes or a button skips it. Button callbacks swap layouts, and ChangeLayout keeps
 * mainMenuState in step so the X and circle handlers act by state. Choosing a save slot leads to
 * LoadGameScene, directly or through character creation.
 */
using System.Collections.Generic;
using UnityEngine;

using InControl;

using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.AddressableAssets;
using System;
using static UnityEngine.UI.CanvasScaler;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using static UnityEngine.ParticleSystem;
using JetBrains.Annotations;
using Pathfinding;
using Pathfinding.Examples;
using Cynobex.SpritedowAnimator;

public class MainMenu : ChemistCustomUI
{
    //VARIABLES

    //Mainmenu sky color
    [SerializeField]
    private Color skyColor;

    [SerializeField]
    private tk2dSlicedSprite skySprite;


    //Fendazo Logo
    [SerializeField]
    private SpriteRenderer fendazoLogo;

    //Publisher Logo
    [SerializeField]
    private SpriteRenderer publisherLogo;

    //FMOD Logo
    [SerializeField]
    private SpriteRenderer fmodLogo;

    /// <summary>
    /// True until the first Call has started the intro; later calls go straight to the menu.
    /// </summary>
    private bool firstCall;
    /// <summary>
    /// Values before SPLASH_SCREEN double as layout IDs: MAIN_MENU 0, LOAD_MENU 1, SETTINGS 2,
    /// DELETE_CONFIRMATION 3, QUIT_CONFIRMATION 4. ChangeLayout casts IDs back into this enum, so
    /// this order must match the layout IDs.
    /// </summary>
    enum MainMenuState
    {
        MAIN_MENU, LOAD_MENU, SETTINGS, DELETE_CONFIRMATION, QUIT_CONFIRMATION, SPLASH_SCREEN, TRAILER
    }

    //MENU Key
    //Color appearing animation key
    [SerializeField]
    SpriteAnimator potionPermitBannerAnim;
    [SerializeField]
    SpriteAnimator potionPermitStampAnim;

    //Trailer List Key
    [Header("Video Trailer")]
    [SerializeField]
    string videoTrailerName;
    [SerializeField]
    GameObject videoTrailerObj;
    [SerializeField]
    GameObject videoScreenResolution;
    [SerializeField]
    VideoPlayer videoTrailer;

    /// <summary>
    /// Sky color saved while the trailer turns the sky black; OnVideoEnd restores it.
    /// </summary>
    Color tempColor;

    MainMenuState mainMenuState;

    ChemistButtonLayoutData mainMenuLayout;

    //Load List Key
    ChemistButtonLayoutData loadMenuLayout;

    //Delete Confirmation Key
    ChemistButtonLayoutData deleteConfirmationLayout;

    //Quit Button Key
    ChemistButtonLayoutData quitGameLayout;

    //Settings Button Key
    private SettingsJournalLayout settingsLayout;

    //Index of Slot Data
    int selectedSlotIndex;

    /// <summary>
    /// Set as soon as the additive scene load is requested; after that LoadGameScene resets and
    /// reinitializes the world instead of loading again.
    /// </summary>
    bool gameLoaded;

    /// <summary>
    /// Save of the last chosen slot; its isEmptyData picks between loading and character creation,
    /// and decides whether LoadGameScene saves first.
    /// </summary>
    SaveObject selecetedSaveObject;

    //METHODS
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        firstCall = true;
        gameLoaded = false;
        SetMainMenuLayout();
        SetLoadMenuLayout();
        SetSettingsLayout();
        SetQuitGameLayout();
        // Layout 3 is the delete confirmation, the same ID as MainMenuState.DELETE_CONFIRMATION.
        deleteConfirmationLayout = GetLayoutByID(3);

        // SPLASH_SCREEN has no case in the X and circle handlers, so those buttons do nothing
        // until the intro ends.
        mainMenuState = MainMenuState.SPLASH_SCREEN;
        HideLayout(-1);
        Cursor.visible = false;
        SaveSystemManager.ResetSlot();
    }


    /// <summary>
    /// Call the UI
    /// </summary>
    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        UIManager.GAME_HUD.ForceHide();
        if (firstCall)
        {
            // Starts the menu at local y -360; PlayMainMenuAnim later slides it up to y 0.
            Vector3 newPos = transform.localPosition;
            newPos.y = -360;
            transform.localPosition = newPos;

            videoTrailerObj.SetActive(false);
            // A zero-to-one tween over one second used only as a timer; its value is ignored.
            LeanTween.value(0, 1, 1).setOnComplete(CallMainMenuAnim);
            firstCall = false;
        }
        else
        {
            // Later calls return to the main layout and re-read every slot so the load list
            // matches the stored saves.
            ShowLayout((int)MainMenuState.MAIN_MENU);
            HideLayout((int)MainMenuState.LOAD_MENU);
            RefreshLoadMenu();
        }

    }

    void CallMainMenuAnim()
    {
        Color fendazoTempColor = fendazoLogo.color;
        Color Publishertempcolor = publisherLogo.color;
        fendazoTempColor.a = 0;
        Publishertempcolor.a = 0;
        fendazoLogo.color = fendazoTempColor;

        fmodLogo.color = fendazoTempColor;


        // Control stays off for the whole logo sequence and is enabled again only at the end of
        // PlayMainMenuAnim.
        DisableControl();
        HideLayout(-1);
        PlayFendazoLogo();
    }

    /// <summary>
    /// Fades the logo in over 0.2s, holds it for 2s, fades it out over 0.2s on an ease-out curve,
    /// then starts the next logo.
    /// </summary>
    void PlayPublisherLogo()
    {
        // Color is a struct, so c is a copy: each update sets its alpha and writes it back to the
        // sprite.
        Color c = publisherLogo.color;

        LeanTween.value(0, 1, 0.2f).setOnUpdate((float _a) =>
        {

            c.a = _a;
            publisherLogo.color = c;


        }).setOnComplete(() =>
        {
            LeanTween.value(1, 0, 0.2f).setDelay(2.0f).setEaseOutQuad().setOnUpdate((float _a) =>
            {
                c.a = _a;
                publisherLogo.color = c;


            }).setOnComplete(PlayFendazoLogo);

        });
    }

    /// <summary>
    /// Same 2.4s fade pattern; its completion starts the third logo.
    /// </summary>
    void PlayFendazoLogo()
    {
        Color c = fendazoLogo.color;

        LeanTween.value(0, 1, 0.2f).setOnUpdate((float _a) =>
        {

            c.a = _a;
            fendazoLogo.color = c;


        }).setOnComplete(() =>
        {
            LeanTween.value(1, 0, 0.2f).setDelay(2.0f).setEaseOutQuad().setOnUpdate((float _a) =>
            {
                c.a = _a;
                fendazoLogo.color = c;


            }).setOnComplete(PlayFMODLogo);

        });
    }

    /// <summary>
    /// Last logo; its fade-out starts PlayMainMenuAnim, so two logos take about 4.8s from
    /// CallMainMenuAnim.
    /// </summary>
    void PlayFMODLogo()
    {
        Color c = fmodLogo.color;

        LeanTween.value(0, 1, 0.2f).setOnUpdate((float _a) =>
        {

            c.a = _a;
            fmodLogo.color = c;


        }).setOnComplete(() =>
        {
            LeanTween.value(1, 0, 0.2f).setDelay(2.0f).setEaseOutQuad().setOnUpdate((float _a) =>
            {
                c.a = _a;
                fmodLogo.color = c;


            }).setOnComplete(PlayMainMenuAnim);

        });
    }


    /// <summary>
    /// Only prepares the video; playback starts in VideoTrailer_prepareCompleted, and reaching the
    /// end goes to OnVideoEnd.
    /// </summary>
    void PlayVideo()
    {
        videoTrailerObj.SetActive(true);
        SetSkipButton(SettingsManager.GET_SETTING_DATA.FIRST_TIME_TRAILER);
        videoTrailer.Prepare();
        videoTrailer.prepareCompleted += VideoTrailer_prepareCompleted;
        videoTrailer.loopPointReached += VideoTrailer_loopPointReached;
    }

    private void VideoTrailer_loopPointReached(VideoPlayer source)
    {
        OnVideoEnd();
    }

    private void VideoTrailer_prepareCompleted(VideoPlayer source)
    {
        mainMenuState = MainMenuState.TRAILER;

        // Aspect ratio of the monitor resolution: 1920x1200 gives exactly 1.6 and takes a
        // sizeDelta of (-64, -24), while 1920x1080 gives about 1.78 and takes (0, -24).
        float screenResolution = Screen.currentResolution.width / (float)Screen.currentResolution.height;

        Debug.Log($"Screen Width: {Screen.currentResolution.width}, Screen Heigth: {Screen.currentResolution.height}");
        Debug.Log($"Screen Width / height: {screenResolution}");
        if (screenResolution == 1.6f)
        {
            videoScreenResolution.GetComponent<RectTransform>().sizeDelta = new Vector2(-64, -24);
        }
        else
        {
            videoScreenResolution.GetComponent<RectTransform>().sizeDelta = new Vector2(0, -24);
        }

        // Saves the sky color before the black backdrop so OnVideoEnd can put it back.
        tempColor = skySprite.color;
        skySprite.color = Color.black;
        // Control is enabled during playback so OnAnyButtonPress can skip the video.
        EnableControl();
        videoTrailer.Play();
    }

    void OnVideoEnd()
    {
        // Control goes off for the one-second delay; the next enable comes at the end of
        // PlayMainMenuAnim.
        DisableControl();
        LeanTween.delayedCall(1, () =>
        {
            videoTrailerObj.gameObject.SetActive(false);
            skySprite.color = tempColor;
            // Clearing and saving this flag records that the trailer has been seen.
            SettingsManager.GET_SETTING_DATA.FIRST_TIME_TRAILER = false;
            SettingsManager.SAVE();
            PlayMainMenuAnim();
        });
    }

    void SetSkipButton(bool flag)
    {

    }

    void OnSkipHoldVideo(object s, EventArgs e)
    {
        OnVideoEnd();
    }


    /// <summary>
    /// All the animation plays before starting the game 'press any key'
    /// </summary>
    void PlayMainMenuAnim()
    {
        // Timeline from here: 0.5s sky tween, 5s slide to local y 0, 3s wait, so controls unlock
        // about 8.5s after the music starts.
        Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_MAIN_THEME, -1, 0f);
        Chemist_BGM.SET_VOLUME_BGM_MAIN(1);
        Color tempColor = skySprite.color;

        LeanTween.value(0f, 1f, 0.5f).setOnUpdate((float _v) =>
        {
            tempColor.r = 1 - (1 - _v * skyColor.r);
            tempColor.g = 1 - (1 - _v * skyColor.g);
            tempColor.b = 1 - (1 - _v * skyColor.b);
            skySprite.color = skyColor;
        }).setOnComplete(() =>
        {

            LeanTween.moveLocalY(gameObject, 0, 5f).setEaseOutQuad().setOnComplete(() =>
            {
                potionPermitBannerAnim.PlayStartingAtFrame(0, true, false, LoopType.repeat);
                potionPermitStampAnim.PlayStartingAtFrame(0, true, false, LoopType.repeat);
                LeanTween.value(0, 1, 3).setOnComplete(() =>
                {
                    // Only now does the state leave SPLASH_SCREEN or TRAILER, so the X and circle
                    // handlers start responding.
                    mainMenuState = MainMenuState.MAIN_MENU;
                    EnableControl();
                    UIManager.CHEMIST_LEGEND.allowedToShow = true;
                    ShowLayout((int)MainMenuState.MAIN_MENU);
                    ChangeLayout((int)MainMenuState.MAIN_MENU);
                });
            });




        });

    }

    /// <summary>
    /// Set the main menu selection button layout
    /// </summary>
    void SetMainMenuLayout()
    {
        // Buttons (0,0) to (0,3) run play, settings, credits and quit; (1,3) opens a web page.
        mainMenuLayout = GetLayoutByID((int)MainMenuState.MAIN_MENU);
        mainMenuLayout.GetButtonByPosition(0, 0).OnButtonExecuted = GoToGame;
        mainMenuLayout.GetButtonByPosition(0, 1).OnButtonExecuted = GoToSettings;
        mainMenuLayout.GetButtonByPosition(0, 2).OnButtonExecuted = GoToCredits;
        mainMenuLayout.GetButtonByPosition(0, 3).OnButtonExecuted = QuitGame;

        mainMenuLayout.GetButtonByPosition(1, 3).OnButtonExecuted = GoToDiscord;
    }

    void GoToGame(object sender, EventArgs e)
    {
        // The main layout hides while control is off; the 0.5s tween only times the switch to the
        // load menu.
        DisableControl();
        mainMenuLayout.Hide();
        LeanTween.value(1, 0, 0.5f).setOnComplete(() =>
        {
            HideLayout((int)MainMenuState.MAIN_MENU);
            ShowLayout((int)MainMenuState.LOAD_MENU);
            ChangeLayout((int)MainMenuState.LOAD_MENU);
            loadMenuLayout.ResetLayout();
            loadMenuLayout.RefreshLayout();
            EnableControl();
        });

    }

    void GoToSettings(object sender, EventArgs e)
    {
        DisableControl();
        mainMenuLayout.Hide();
        LeanTween.value(1, 0, 0.5f).setOnComplete(() =>
        {

            HideLayout(-1);
            ShowLayout((int)MainMenuState.SETTINGS);
            ChangeLayout((int)MainMenuState.SETTINGS);
            EnableControl();
        });

    }

    /// <summary>
    /// Credits take over with all layouts hidden; Call(false) passes false for the pause flag, and
    /// closing the credits runs ReturnToMainMenu.
    /// </summary>
    void GoToCredits(object s, EventArgs e)
    {
        HideLayout(-1);
        CreditsRollUI ui = UIManager.CREDITS_ROLL_UI;
        ui.OnRemove = ReturnToMainMenu;
        ui.Call(false);
    }

    /// <summary>
    /// Restores the main layout, its legend and cursor without changing mainMenuState.
    /// </summary>
    void ReturnToMainMenu(object s, EventArgs e)
    {
        ShowLayout((int)MainMenuState.MAIN_MENU);
        mainMenuLayout.SetLegend();
        mainMenuLayout.ShowCursor();
    }
    void GoToDiscord(object sender, EventArgs e)
    {
        Application.OpenURL(@"https://community.example/invite");
    }

    void GoToWishlist(object sender, EventArgs e)
    {
        Application.OpenURL(@"https://links.example/wishlist");
    }
    /// <summary>
    /// set the load menu slot records
    /// </summary>
    async void SetLoadMenuLayout()
    {
        // As an async void method it returns to InitChemistCustomUI at the first unfinished load;
        // buttons fill in one at a time as each awaited load completes.
        loadMenuLayout = GetLayoutByID((int)MainMenuState.LOAD_MENU);
        // Save slots are 1-based: row i shows slot i+1, so a three-row list covers slots 1 to 3.
        int _index = 1;
        for (int i = 0; i < loadMenuLayout.row; i += 1)
        {
            SaveObject saveObj = await SaveSystemManager.LOAD(_index);
            LoadList button = (LoadList)loadMenuLayout.GetButtonByPosition(0, i);
            button.Set(saveObj, i + 1);
            button.SetButtonID(_index);
            button.SetLayer(i);
            // OnButtonExecuted picks the slot; OnButtonExecuted2 asks to delete it.
            button.OnButtonExecuted = OnLoadListSelected;
            button.OnButtonExecuted2 = OnLoadListRemoved;
            _index += 1;
        }
    }

    /// <summary>
    /// Re-reads each slot into the existing buttons and keeps their handlers and layers, so
    /// loadMenuLayout must already be set by SetLoadMenuLayout.
    /// </summary>
    async void RefreshLoadMenu()
    {
        int _index = 1;
        for (int i = 0; i < loadMenuLayout.row; i += 1)
        {
            SaveObject saveObj = await SaveSystemManager.LOAD(_index);
            LoadList button = (LoadList)loadMenuLayout.GetButtonByPosition(0, i);
            button.Set(saveObj, i + 1);
            button.SetButtonID(_index);
            _index += 1;
        }
    }

    void OnLoadListSelected(object sender, EventArgs e)
    {
        // The sender is the slot button; its id is the 1-based slot number.
        LoadList loadList = (LoadList)sender;
        selecetedSaveObject = loadList.GetSaveData;
        selectedSlotIndex = loadList.id;
        // A slot with data goes straight to the loading screen; an empty slot opens character
        // creation, whose PlayGame also ends in LoadGameScene and whose OnRemove returns to the
        // main menu.
        if (!selecetedSaveObject.isEmptyData)
        {
            UIManager.TRANSITION.MainMenuLoadingScreen(LoadGameScene);
        }
        else
        {
            HideLayout((int)MainMenuState.LOAD_MENU);
            LeanTween.value(1, 0, 0.5f).setOnComplete(() =>
            {
                UIManager.CHARACTER_CREATION_UI.Call();
                UIManager.CHARACTER_CREATION_UI.PlayGame = LoadGameScene;
                UIManager.CHARACTER_CREATION_UI.OnRemove = ShowMainMenu;
            });

        }


    }

    void OnLoadListRemoved(object sender, EventArgs e)
    {
        LoadList loadList = (LoadList)sender;
        SaveObject saveData = loadList.GetSaveData;
        selectedSlotIndex = loadList.id;
        // Only slots with data open the confirmation; ChangeLayout moves the state to
        // DELETE_CONFIRMATION, so X deletes selectedSlotIndex and circle cancels.
        if (!saveData.isEmptyData)
        {
            ShowLayout((int)MainMenuState.DELETE_CONFIRMATION);
            ChangeLayout((int)MainMenuState.DELETE_CONFIRMATION);
        }
    }



    void SetSettingsLayout()
    {
        settingsLayout = (SettingsJournalLayout)GetLayoutByID((int)MainMenuState.SETTINGS);
        settingsLayout.SetJournalLayout();
        for (int i = 0; i < settingsLayout.row; i += 1)
        {
            JournalListButton button = (JournalListButton)settingsLayout.GetButtonByPosition(0, i);
            // listID is the row index, which CallSettingsUI uses to choose the screen.
            button.listID = i;
            button.AssignButtonListPosition();
            button.OnButtonExecuted = CallSettingsUI;
            button.OnButtonHovered = DisplaySettingsUI;
        }
        settingsLayout.RefreshJournalLayout();
    }

    void CallSettingsUI(object s, EventArgs e)
    {
        JournalListButton button = (JournalListButton)s;
        // Row 1 does nothing here, row 2 opens key binding, and any other row opens the settings
        // UI at that listID.
        if (button.listID == 1)
        {
            return;
        }
        if (button.listID == 2)
        {
            KeyboardBindingUI ui = UIManager.KEYBOARD_BINDING_UI;
            ui.Call();
            ui.OnRemove = ApplySettings;
        }
        else
        {
            SettingsUI ui = UIManager.SETTINGS_UI;
            ui.Call();
            ui.SelectSettingLayout(button.listID);
            ui.OnRemove = ApplySettings;
        }
        // Both info panels hide while a sub-screen is open; ApplySettings shows them again when it
        // closes.
        settingsLayout.GetJournalInfo.gameObject.SetActive(false);
        settingsLayout.GetJournalInfo2.gameObject.SetActive(false);
    }

    void DisplaySettingsUI(object s, EventArgs e)
    {
        JournalListButton button = (JournalListButton)s;
        settingsLayout.GetJournalInfo.Set(button.listID, false);
    }

    void ApplySettings(object s, EventArgs e)
    {
        settingsLayout.RefreshJournalLayout();
        settingsLayout.GetJournalInfo.Refresh();
        settingsLayout.GetJournalInfo2.Refresh();
        settingsLayout.GetJournalInfo.gameObject.SetActive(true);
        settingsLayout.GetJournalInfo2.gameObject.SetActive(true);
        settingsLayout.SetLegend();
    }

    void SetQuitGameLayout()
    {
        quitGameLayout = GetLayoutByID((int)MainMenuState.QUIT_CONFIRMATION);
        // Hidden at start; QuitGame shows it over the main menu.
        quitGameLayout.Hide();
    }

    protected override void ChangeLayout(int _layoutID)
    {
        base.ChangeLayout(_layoutID);
        // Keeps mainMenuState equal to the active layout ID, which the X and circle handlers
        // switch on.
        mainMenuState = (MainMenuState)_layoutID;

    }

    public override void OnXButtonPress()
    {
        // SPLASH_SCREEN and TRAILER have no case, so X is ignored during the intro.
        switch (mainMenuState)
        {

            case MainMenuState.MAIN_MENU:
            case MainMenuState.SETTINGS:
            case MainMenuState.LOAD_MENU:
                base.OnXButtonPress();

                break;
            case MainMenuState.QUIT_CONFIRMATION:
                Application.Quit();
                break;
            case MainMenuState.DELETE_CONFIRMATION:
                // Deletes the chosen slot, returns to the load list and re-reads every slot so the
                // list matches the saves.
                SaveSystemManager.DeleteSlot(selectedSlotIndex);
                HideLayout((int)MainMenuState.DELETE_CONFIRMATION);
                ChangeLayout((int)MainMenuState.LOAD_MENU);
                RefreshLoadMenu();
                break;


        }
    }

    public override void OnCircleButtonPress()
    {
        switch (mainMenuState)
        {
            case MainMenuState.LOAD_MENU:
                HideLayout((int)MainMenuState.LOAD_MENU);
                ChangeLayout((int)MainMenuState.MAIN_MENU);
                ShowLayout((int)MainMenuState.MAIN_MENU);
                mainMenuLayout.EnableLayout();

                break;
            case MainMenuState.SETTINGS:
                HideLayout((int)MainMenuState.SETTINGS);
                ChangeLayout((int)MainMenuState.MAIN_MENU);
                ShowLayout((int)MainMenuState.MAIN_MENU);
                mainMenuLayout.EnableLayout();
                break;
            // QuitGame never hid the main layout, so only the dialog is hidden here.
            case MainMenuState.QUIT_CONFIRMATION:
                HideLayout((int)MainMenuState.QUIT_CONFIRMATION);
                ChangeLayout((int)MainMenuState.MAIN_MENU);
                mainMenuLayout.EnableLayout();
                break;
            // Cancelling a delete needs no refresh because no save changed.
            case MainMenuState.DELETE_CONFIRMATION:
                HideLayout((int)MainMenuState.DELETE_CONFIRMATION);
                ChangeLayout((int)MainMenuState.LOAD_MENU);
                break;
        }
    }

    public override void OnAnyButtonPress()
    {
        // Skips the trailer; while no video plays this handler does nothing.
        if (videoTrailer.isPlaying)
        {
            videoTrailer.Stop();
            OnVideoEnd();
        }
    }

    async void LoadGameScene()
    {
        // Selects the slot before any save or scene load so both act on it.
        await SaveSystemManager.SET_SLOT(selectedSlotIndex);

        if (!gameLoaded)
        {
            // A new game is saved first, so the slot holds data before the scene starts.
            if (selecetedSaveObject.isEmptyData)
            {
                SaveSystemManager.SAVE();
            }

            // Loads the game scene additively, activating it on load with priority 100; completion
            // goes to the handle overload of LoadGameComplete.
            Addressables.LoadSceneAsync("PermitScene", LoadSceneMode.Additive, true, 100).Completed += LoadGameComplete;
            gameLoaded = true;
        }
        else
        {
            // With the scene already loaded, the menu removes itself and the world manager is
            // reset, saved if the slot is new, and reinitialized in place.
            Chemist_BGM.STOP_CURRENT_BGM(1);
            Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_TOWN, -1, 2);
            Remove();

            World.GAME.RESET_MANAGER();
            if (selecetedSaveObject.isEmptyData)
            {
                SaveSystemManager.SAVE();

            }
            World.GAME.INIT_FROM_GAME();

        }
    }

    /// <summary>
    /// Adapter so LoadGameScene can be assigned to delegates that pass a sender and event
    /// arguments.
    /// </summary>
    void LoadGameScene(object sender, EventArgs e)
    {
        LoadGameScene();
    }

    /// <summary>
    /// Runs when character creation closes, bringing back the main menu with control enabled.
    /// </summary>
    void ShowMainMenu(object s, EventArgs e)
    {
        mainMenuLayout.Show();
        ShowLayout((int)MainMenuState.MAIN_MENU);
        ChangeLayout((int)MainMenuState.MAIN_MENU);
        EnableControl();
    }

    /// <summary>
    /// Matches the SceneManager.sceneLoaded signature and does what the success path below does.
    /// </summary>
    void LoadGameComplete(Scene scene, LoadSceneMode mode)
    {
        Remove();

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
    }

    void LoadGameComplete(UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<SceneInstance> obj)
    {

        // Only a successful load removes the menu and hands control to gameplay; on failure the
        // menu stays.
        if (obj.Status == AsyncOperationStatus.Succeeded)
        {
            Remove();
            ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);

            return;
        }
        Debug.LogError("Failed to load scene at address: ");
    }

    void QuitGame(object sender, EventArgs e)
    {
        // The state changes first so X quits and circle cancels while the dialog is shown.
        ChangeLayout((int)MainMenuState.QUIT_CONFIRMATION);
        quitGameLayout.Show();
    }

    void Update()
    {
    }
}
