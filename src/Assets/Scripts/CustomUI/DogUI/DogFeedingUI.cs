/*
 * Lets the player pick a consumable to feed the dog while two virtual cameras follow it. Call
 * hides the grid, switches the cameras and selects the consumable category. Only after
 * StaticParameter.CAMERA_SWITCH_DELAY does Call enable control and show the grid. Hovering a slot
 * shows item details. Executing a non-empty slot hides the UI, feeds the dog after 1 second and
 * closes after 5 seconds. Those feeding and closing timers run on a private dummy GameObject, so
 * LeanTween.cancel(dummy) in Call and Remove drops any that are pending.
 */
using System;
using Cinemachine;
using UnityEngine;

public class DogFeedingUI : ChemistCustomUI
{
    private InventoryLayout foodLayout;
    [SerializeField]
    private ChemistItemDetailInfo itemInfo;
    private GameObject dummy;
    [SerializeField]
    private CinemachineVirtualCamera dogVCam;
    [SerializeField]
    private CinemachineVirtualCamera dogUIVCam;
    private bool followDog;
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetFoodLayout();
        // An empty GameObject that serves as the LeanTween target for the cancellable delays.
        dummy = new GameObject();
    }
    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        DisableControl();
        LeanTween.cancel(dummy);
        Time.timeScale = 1;
        itemInfo.Hide();
        HideLayout(-1);
        ActivateCamera();
        foodLayout.ChangeCategory(ItemEnum.ItemType.CONSUMEABLE);
        // This delay tween has no dummy target, so LeanTween.cancel(dummy) does not stop it.
        LeanTween.value(0, 1, StaticParameter.CAMERA_SWITCH_DELAY).setOnComplete(() => {
            EnableControl();
            ShowLayout(0);
            ChangeLayout(0);
        });
    }

    protected override void Remove()
    {
        base.Remove();
        LeanTween.cancel(dummy);

    }
    /// <summary>
    /// Closing mirrors opening: hide the UI and drop the dog cameras, then wait the camera delay
    /// before the base close runs.
    /// </summary>
    public override void OnCircleButtonPress()
    {
        DisableControl();
        HideLayout(-1);
        DeactivateCamera();
        itemInfo.Hide();
        LeanTween.value(dummy, 0, 1, StaticParameter.CAMERA_SWITCH_DELAY).setOnComplete(() => {
            base.OnCircleButtonPress();
        });
    }

    private void SetFoodLayout()
    {
        // The active layout at init is cast to InventoryLayout, and the cast throws if it is
        // anything else.
        foodLayout = (InventoryLayout)currentActiveLayout;
        // Wires the hover and execute handlers on every slot in the col by row grid.
        for (int i = 0; i < currentActiveLayout.col; i++)
        {
            for (int j = 0; j < currentActiveLayout.row; j++)
            {
                InventorySlot inventorySlot = (InventorySlot)currentActiveLayout.GetButtonByPosition(i, j);
                inventorySlot.OnButtonHovered = ShowItemInfo;
                inventorySlot.OnButtonExecuted = FeedDog;

            }
        }
    }
    private void ShowItemInfo(object s, EventArgs e)
    {
        ItemData itemData = ((InventorySlot)s).GetItemData;
        // An EMPTY slot hides the detail panel rather than showing blank data.
        if (itemData.itemID == ItemEnum.ItemID.EMPTY)
        {
            itemInfo.Hide();
            return;
        }
        itemInfo.Set(itemData);
    }

    public void FeedDog(object s, EventArgs e)
    {
        InventorySlot inventorySlot = (InventorySlot)s;
        ItemData _data = inventorySlot.GetItemData;
        if (_data.itemID == ItemEnum.ItemID.EMPTY)
        {
            return;
        }

        HideLayout(-1);
        itemInfo.Hide();

        DisableControl();

        // Both timers start now: feeding fires at 1 second and closing at 5, which leaves about 4
        // seconds for the dog's reaction.
        LeanTween.value(dummy, 0, 1, 1).setOnComplete(() => {
            DogieManager.Instance.FEED_DOGIE(_data);
        });
        LeanTween.value(dummy, 0, 1, 5).setOnComplete(() =>
        {
            OnCircleButtonPress();
        });
    }

    /// <summary>
    /// Plays the dog's refusal after 1 second and closes after 2 seconds, without going through
    /// Call.
    /// </summary>
    public void REJECT_TO_EAT()
    {
        HideLayout(-1);
        DisableControl();
        LeanTween.value(dummy, 0, 1, 1).setOnComplete(() =>
        {
            DogieManager.Instance.REJECT_TO_EAT();
        });

        LeanTween.value(dummy, 0, 1, 2).setOnComplete(() =>
        {
            OnCircleButtonPress();
        });
    }

    private void ActivateCamera()
    {
        dogVCam.gameObject.SetActive(true);
        dogUIVCam.gameObject.SetActive(true);

        // Follow targets are assigned only while unset and a DogieManager exists; later openings
        // keep them.
        if(dogVCam.m_Follow == null)
        {
            DogieManager _dog = DogieManager.Instance;
            if(_dog != null)
            {
                dogVCam.m_Follow = _dog.transform;
                dogUIVCam.m_Follow = _dog.transform;
            }
        }
    }

    private void DeactivateCamera()
    {
        dogVCam.gameObject.SetActive(false);
        dogUIVCam.gameObject.SetActive(false);
    }
}
