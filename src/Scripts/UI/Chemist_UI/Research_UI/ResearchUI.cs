/*
 * Runs the research screen. Opening it moves the player to a fixed spot facing down, turns on two
 * virtual cameras, pauses the world and switches to puzzle music, then shows the research list
 * after a delay. Choosing an entry hands control to the experiment game. Both completion and
 * cancellation return here to rebuild the list. Closing restores town music and turns the cameras
 * off.
 */
using System;
using Cinemachine;
using UnityEngine;

public class ResearchUI : ChemistCustomUI {
    protected PlayerCharacter playerCharacter;
    private ResearchLayout researchLayout;

    [SerializeField] private Vector3 researchPosition;
    
    [Header("Camera")] [SerializeField] private CinemachineVirtualCamera researchVCam;
    [SerializeField] private CinemachineVirtualCamera researchUIVCam;
    
    public override void InitChemistCustomUI() {
        base.InitChemistCustomUI();
        SetResearchLayout();
    }

    public override void Call(bool _pause = true) {
        base.Call(_pause);
        HideLayout();
        DisableControl();
        ControllerManager.CONTROL_ACTIVE = false;

        // The player is looked up once and cached for later calls.
        if (playerCharacter == null) {
            playerCharacter = World.GET_PLAYER as PlayerCharacter;
        }

        playerCharacter.transform.localPosition = researchPosition;
        playerCharacter.SetDirection(GlobalEnum.Direction.Bottom);
        ActivateCamera();
        
        World.PAUSE = true; //set world state after call so that it animate while in pause
        Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_PUZZLE, delay: 2f);
        
        // The list is rebuilt and shown after 1 second, and input stays off until 0.2 seconds
        // after that.
        LeanTween.value(0f, 1f, 1f).setOnComplete(()=>{
            //refresh : menu info
            RefreshResearchLayout();
            ShowLayout();
            LeanTween.value(0f,1f, 0.2f).setOnComplete(()=>{
                EnableControl();
                ControllerManager.CONTROL_ACTIVE = true;
            });
        });
    }

    protected override void SHOW_UI() {
        base.SHOW_UI();
        DisableControl();
        ControllerManager.CONTROL_ACTIVE = false;
    }

    #region ResearchLayout Control

    private void SetResearchLayout() {
        researchLayout = GetLayoutByID(0) as ResearchLayout;
    }

    private void RefreshResearchLayout() {
        researchLayout.RefreshResearchList();
        for (int i = 0; i < researchLayout.row; i++) {
            // Rows are wired after the refresh so every current row sends selections to
            // OnResearchSelected.
            researchLayout.GetButtonByPosition(0,i).OnButtonExecuted = OnResearchSelected;
        }

        // With no entries the cursor is hidden instead of placed at (0, 0).
        if (researchLayout.row > 0) {
            researchLayout.SetLayoutColumnAndRow(0,0);
        }
        else {
            researchLayout.HideCursor();
        }
    }

    private void OnResearchSelected(object s, EventArgs e) {
        // The sender must be a ResearchList; the cast throws for any other type.
        ResearchList _researchList = (ResearchList) s;
        HideLayout();

        // move to assign potion
        ResearchExperiment _experimentGame = UIManager.EXPERIMENT_GAME;
        _experimentGame.OnExperimentComplete = BackToResearchUI;
        _experimentGame.OnExperimentCancel = BackToResearchUI;
        _experimentGame.Call(_researchList.GetPotionID, _researchList.GetQuestID);
    }

    private void BackToResearchUI(object s, EventArgs e) {
        RefreshResearchLayout();
        // When no entries remain, OnCircleButtonPress runs instead of showing an empty list.
        if (researchLayout.row <= 0) {
            OnCircleButtonPress();
        }
        else {
            ShowLayout();
        }
        // The world is paused again after returning from the experiment.
        World.PAUSE = true;
    }

    #endregion

    protected override void Remove() {
        base.Remove();
        DeactivateCamera();
        Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_TOWN, delay: 2f);
    }
    
    #region Camera
    
    protected void ActivateCamera() {
        researchVCam.gameObject.SetActive(true);
        researchUIVCam.gameObject.SetActive(true);
        // Follow targets are assigned only while the research camera has none; both cameras then
        // track the player.
        if (researchVCam.m_Follow == null && playerCharacter != null) {
            researchVCam.m_Follow = playerCharacter.transform;
            researchUIVCam.m_Follow = playerCharacter.transform;
        }
    }
    
    protected void DeactivateCamera() {
        researchVCam.gameObject.SetActive(false);
        researchUIVCam.gameObject.SetActive(false);
    }
    
    #endregion
}
