/*
 * A pop-up menu above the dog offering pet, feed, find-NPC and leave. Call places it 80 units
 * above and 10 toward the camera from the dog, pauses the world, blocks the player's interactible
 * and rebuilds the buttons. It also ticks the buttons for today's pet and feed. SHOW_UI re-enables
 * control after 0.1 seconds and requests the dog tutorial. Button presses dispatch by id to
 * actions that hand off to DogieManager, DogFeedingUI or DogSelectNpcUI. The OnRemove of those
 * child screens calls back to close this menu, and Remove ends the dog's interaction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DogInteractionUI : ChemistCustomUI
{
    private const int DOG_INTERACTION = 0;
    private const int DOG_INTERACTION_Y_OFFSET = 80;

    private DogInteractionLayout dogInteractionLayout;
    /// <summary>
    /// Cached on the first Call and reused afterwards.
    /// </summary>
    private DogieManager _dogie;
    private PlayerCharacter _player;

    /// <summary>
    /// Holds the id of the last action run; the same button is ignored until Call or Leave resets
    /// this to -1.
    /// </summary>
    private int currentIDInteract;
    public FPLevelInfoDogie fpLevelInfo;
    private GameObject dummy;
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetDogInteractionLayout();
        dummy = new GameObject();
    }

    private void SetDogInteractionLayout()
    {
        dogInteractionLayout = (DogInteractionLayout)GetLayoutByID(DOG_INTERACTION);

        for (int i = 0; i < dogInteractionLayout.col; i++)
        {
            dogInteractionLayout.GetButtonByPosition(i, 0).OnButtonExecuted = OnInteractionButtonPress;
        }
    }

    public override void Call(bool _pause = true)
    {
        // The base call never pauses; World.PAUSE is set directly below instead.
        base.Call(false);
        DisableControl();
        // Global input stays off until the 0.1-second delay in SHOW_UI.
        ControllerManager.CONTROL_ACTIVE = false;
        currentIDInteract = -1;
        gameObject.SetActive(true);
        dogInteractionLayout.ResetLayout();

        if (_dogie == null)
        {
            _dogie = DogieManager.Instance;
        }

        // Reassigned on every Call so the dog reports completion to this menu.
        _dogie.OnInteractComplete = OnInteractComplete;
        // The dog's world position becomes this menu's local position. For example, a dog at (100,
        // 50, 0) puts the menu at (100, 130, -10).
        Vector3 _transform = _dogie.transform.position;
        _transform.y += DOG_INTERACTION_Y_OFFSET;
        _transform.z -= 10;
        transform.localPosition = _transform;
        World.PAUSE = true;

        Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_PopUp_Page);
        RefreshInteractionUI();

        PlayerCharacter _player = PlayerCharacter.Instance;
        if (_player != null)
        {
            _player.characterInteractible.SetActiveInteractible(false);
        }
    }

    protected override void SHOW_UI()
    {
        base.SHOW_UI();
        LeanTween.value(0, 1, 0.1f).setOnComplete(() => {
            ControllerManager.CONTROL_ACTIVE = true;
            EnableControl();
            UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.DOG_INTRO);
        });
    }

    protected override void Remove()
    {
        base.Remove();
        DogieManager.Instance.EXIT_INTERACTION();

        PlayerCharacter _player = PlayerCharacter.Instance;
        if (_player != null)
        {
            _player.characterInteractible.SetActiveInteractible(true);
        }
    }

    public void RefreshInteractionUI()
    {
        ShowLayout(DOG_INTERACTION);

        List<InteractionEnum.DogInteractionType> _interactionTypeList = new List<InteractionEnum.DogInteractionType>();
        _interactionTypeList.Add(InteractionEnum.DogInteractionType.PET);
        _interactionTypeList.Add(InteractionEnum.DogInteractionType.FEED);
        _interactionTypeList.Add(InteractionEnum.DogInteractionType.FIND_NPC);
        _interactionTypeList.Add(InteractionEnum.DogInteractionType.LEAVE);
        // The list order fixes pool columns: PET is column 0 and FEED is column 1, which the tick
        // assignments below rely on.
        dogInteractionLayout.InitInteractionLayout(_interactionTypeList);

        ((InteractionButton)dogInteractionLayout.GetButtonPool[0, 0]).tick = _dogie.isPetToday;
        ((InteractionButton)dogInteractionLayout.GetButtonPool[1, 0]).tick = _dogie.isFeedToday;
        dogInteractionLayout.SetLayoutColumnAndRow(0, 0);
        EnableControl();
    }

    private void OnInteractionButtonPress(object sender, EventArgs e)
    {
        InteractionButton _interactionButton = (InteractionButton)sender;

        // A repeated press of the action already in progress is dropped.
        if (_interactionButton.id == currentIDInteract)
        {
            return;
        }
        switch (_interactionButton.id)
        {
            case (int)InteractionEnum.DogInteractionType.PET:
                Pet();
                break;

            case (int)InteractionEnum.DogInteractionType.FEED:
                Feed();
                break;

            case (int)InteractionEnum.DogInteractionType.FIND_NPC:
                FindNpc();
                break;

            case (int)InteractionEnum.DogInteractionType.LEAVE:
                Leave();
                break;
        }
        currentIDInteract = _interactionButton.id;
    }

    private void Pet()
    {
        DisableControl();
        DogieManager.Instance.PET_DOGIE();
        HideLayout(-1);
    }

    private void Feed()
    {
        DisableControl();
        HideLayout(-1);

        DogFeedingUI _dogFeedingUI = UIManager.DOG_FEEDING_UI;
        DogieHungry _dogieHungry = DogieManager.Instance.dogieHungry;

        // A dog that cannot take food never opens the feeding grid; the feeding UI only plays the
        // refusal, and this menu closes after 2 seconds.
        if (!_dogieHungry.CanGiveFood)
        {
            _dogFeedingUI.REJECT_TO_EAT();
            LeanTween.value(dummy, 0, 1, 2).setOnComplete(() =>
            {
                Remove();
                ReturnToGame(null,null);
            });
            return;
        }

        // Closing the feeding UI also closes this menu.
        _dogFeedingUI.OnRemove = ReturnToGame;
        _dogFeedingUI.Call();
    }

    private void FindNpc()
    {
        // Hidden before the hunger check, so the menu disappears whether the dog searches or
        // refuses.
        gameObject.SetActive(false);
        DogieManager _dog = DogieManager.Instance;
        DogSelectNpcUI _dogSelectNpcUI = UIManager.DOG_FIND_NPC_UI;

        // A HUNGRY dog refuses, and the NPC list is not opened.
        if (_dog.StateController.STATE == DOGIE_ENUM.DOGIE_STATE.HUNGRY)
        {
            _dogSelectNpcUI.REJECT_TO_FIND_NPC();
            Remove();
            return;
        }

        _dogSelectNpcUI.Call();
        // Closing the NPC list also closes this menu.
        _dogSelectNpcUI.OnRemove = ReturnToGame;
    }

    private void Leave()
    {
        OnCircleButtonPress();
        currentIDInteract = -1;

    }

    private void ReturnToGame(object sender, EventArgs e)
    {
        OnCircleButtonPress();
    }

    private void ExitDogInteractionUI(object sender, EventArgs e)
    {
        OnCircleButtonPress();
    }

    /// <summary>
    /// Assigned to the dog's OnInteractComplete; when an action such as petting finishes, the menu
    /// closes.
    /// </summary>
    private void OnInteractComplete()
    {
        ShowLayout(-1);
        Remove();
    }
}
