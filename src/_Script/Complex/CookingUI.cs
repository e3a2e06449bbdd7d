using System;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

/// <summary>
/// Kitchen screen. Layout 0 is the recipe list, 1 is the cooking card and 2 is the
/// not-enough-ingredients hint.
/// </summary>
public class CookingUI : ChemistCustomUI
{
	/// <summary>
	/// The order must match the layout IDs, because ChangeLayout casts the ID straight to this
	/// enum.
	/// </summary>
	private enum CookingUIState
	{
		RECIPE,
		COOKING,
		NOT_ENOUGH_INGREDIENTS,
		COOKING_COMPLETE,
	}

	private CookingUIState cookingUIState;

	private RecipeLayout recipeLayout;
	private CookingLayout cookingLayout;

	// Camera yang mengarah ke Stove.
	[SerializeField] private CinemachineVirtualCamera kitchenVcam;

	// Camera yang mengarah ke UI
	[SerializeField] private CinemachineVirtualCamera kitchenUIVcam;

	// Variable untuk mengatr apakah tidak Camera untuk mengfollow player?
	private bool followMC;

	// Sfx suara ketika memasuki kitchen mode.
	[SerializeField] protected AudioEnum.SFXID kitchenEnterSFX;
	[SerializeField] protected AudioEnum.SFXID errorSFX;
	[SerializeField] protected AudioEnum.SFXID notEnoughIngredientsSFX;

	public override void InitChemistCustomUI() 
	{
		//Method untuk inisialisasi awal.
		base.InitChemistCustomUI();
		SetRecipeLayout();
		SetCookingLayout();
	}

	public override void Call(bool _pause = true)
	{
		// Always pauses, whatever _pause is.
		base.Call(true);
		// Method ini dipanggil ketika player menekan X untuk masuk ke dalam mode kitchen.
		UIManager.GAME_HUD.GetLeftTop.SetActive(false);
		HideLayout(-1);
		ActivateCamera();
		// Layouts appear only after 0.4 seconds, giving the kitchen cameras time to blend in.
		LeanTween.value(0f, 1f, 0.4f).setOnComplete(delegate () 
		{
			// Menampilkan semua layout yang diperlukan 
			// LayoutID 0 = RecipeLayout
			// LAyoutID 1 = CookingLayout
			ShowLayout(0); 
			ShowLayout(1);
			recipeLayout.RefreshLayout();
			ChangeLayout(0);
			Chemist_SFX.PLAY_SFX_UI(kitchenEnterSFX);
			UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.COOKING);
		});
	}

	protected override void Remove()
	{
		// Method ini dipanggil ketika player menekan O, untuk keluar dari Cooking UI.
		HideLayout(-1);
		DeactivateCamera();
		// Base removal and the HUD restore wait 0.35 seconds for the camera to leave.
		LeanTween.value(0f, 1f, 0.35f).setOnComplete(delegate ()
		{
			base.Remove();
			UIManager.GAME_HUD.ForceShow();
		});
	}

	public override void Navigate(int _x, int _y)
	{
		// Method ini dipanggil ketika player menekan navigasi.
		switch (cookingUIState)
		{
			case CookingUIState.RECIPE:
				base.Navigate(_x, _y);
				break;
			case CookingUIState.COOKING:
				// While cooking, horizontal input changes the quantity and vertical input is
				// ignored.
				cookingLayout.SetCookingQty(_x);
				break;
			// Other states ignore navigation.
			default: return;
		}
	}

	public override void OnXButtonPress()
	{
		// Method ini digunakan untuk memanggil action saat Button X ditekan.
		switch (cookingUIState)
		{
			case CookingUIState.RECIPE:
				{
					base.OnXButtonPress();
					break;
				}
			case CookingUIState.COOKING:
				{
					// Pemain sedang berada di kitchen UI dan siap untuk memasak.
					if (cookingLayout.canCook)
					{
						Cook();
					}
					else
					{
						// Shows the hint layout. The next X returns to the recipe list.
						ChangeLayout(2);
						ShowLayout(2);
						Chemist_SFX.PLAY_SFX_UI(notEnoughIngredientsSFX);
					}
					break;
				}
			case CookingUIState.NOT_ENOUGH_INGREDIENTS:
				{
					// Bahan bahan tidak mencukupi dan hint untuk bahan tsb telah ditampilkan ketika kitchen UI.
					HideLayout(2);
					ChangeLayout(0);
					break;
				}
			case CookingUIState.COOKING_COMPLETE:
				{
					// Masakan sudah selesai dan bisa meneruskan kitchen UI kembali ketik X.
					DisableControl();
					cookingLayout.RemoveStove();
					LeanTween.value(0f, 1f, 0.2f).setOnComplete(delegate ()
					{
						// GetCookingItem is the step that consumes the ingredients.
						GetCookingItem();
						AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.COOK, 1);
					});
					break;
				}
		}
	}

	public override void OnCircleButtonPress()
	{
		// Method ini digunakan untuk ketika button Circle ditekan.
		switch (cookingUIState)
		{
			case CookingUIState.RECIPE:
				{
					base.OnCircleButtonPress();
					break;
				}
			case CookingUIState.COOKING:
				{
					// Pemain membatalkan cooking.
					ChangeLayout(0);
					break;
				}
		}
	}

	protected override void ChangeLayout(int _id)
	{
		// Method ini dipanggil ketika kita ingin merubah state cooking UI.
		base.ChangeLayout(_id);
		// The cast relies on the enum order matching layout IDs.
		cookingUIState = (CookingUIState)_id;
		switch (cookingUIState)
		{
			case CookingUIState.RECIPE:
				{
					recipeLayout.ShowCursor();
					// On the recipe list the arrows are hidden. In cooking they follow the
					// quantity, starting at 1.
					cookingLayout.ResetCooking(true);
					break;
				}
			case CookingUIState.COOKING:
				{
					recipeLayout.HideCursor();
					cookingLayout.ResetCooking(false);
					break;
				}
		}
	}

	private void SetRecipeLayout()
	{
		// Method untuk menset RecipeLayout
		recipeLayout = (RecipeLayout)GetLayoutByID(0);
		recipeLayout.SetRecipeList();
		// The recipe layout has one column, so each row's button gets both handlers.
		for (int i = 0; i < recipeLayout.row; i++)
		{
			RecipeItemBox recipeButton = (RecipeItemBox)recipeLayout.GetButtonByPosition(0, i);
			recipeButton.OnButtonExecuted = OnRecipeSelected;
			recipeButton.OnButtonHovered = OnRecipeHover;
		}
	}
	
	private void OnRecipeSelected(object s, EventArgs e)
	{
		// Eventhandler apabila salah satu dari Recipe button ditekan.
		ItemData recipeData = ((RecipeItemBox)s).GetItemData;
		// A locked recipe only plays the error sound and stays on the list.
		if (recipeData != null && RecipeDataManager.GET_RECIPE_LOCK_STATE(recipeData.itemID))
		{
			Chemist_SFX.PLAY_SFX_UI(errorSFX);
			return;
		}
		if (recipeData != null)
		{
			ChangeLayout(1);
		}
	}

	private void OnRecipeHover(object s, EventArgs e)
	{
		// Eventhandler apabila salah satu dari Recipe button di hover.
		ItemData recipeData = ((RecipeItemBox)s).GetItemData;
		if (recipeData != null)
		{
			// Hover fills the cooking card, so the card already matches the recipe X selects.
			cookingLayout.Set(recipeData.itemID);
		}
	}


	private void SetCookingLayout()
	{
		// Method untuk set cookingLayout
		cookingLayout = (CookingLayout)GetLayoutByID(1);
		cookingLayout.OnCookComplete = OnCookingComplete;
	}

	private void OnCookingComplete(object s, EventArgs e)
	{
		// Eventhandler ketika CookingLayout telah memberikan Action Complete.
		// Memberitahukan kepada CookingUI bahwa cooking telah selesai.
		cookingUIState = CookingUIState.COOKING_COMPLETE;
		EnableControl();
	}

	private void GetCookingItem()
	{
		// Method untuk menambahkan makanan ke inventory section.
		PlayerData.AddItem(cookingLayout.GetCookedFoodData, true);

		LeanTween.value(0f, 1f, 0.5f).setOnComplete(delegate ()
		{
			// The quantity is reset to 1 before the layouts reappear.
			cookingLayout.ResetCooking();
			ShowLayout(1);
			ShowLayout(0);
			ChangeLayout(0);
			EnableControl();
		});
	}

	private void Cook()
	{
		// Method ini dipanggil ketika pemain siap untuk memasak.
		DisableControl();
		// Both layouts are hidden so only the stove animation is visible.
		HideLayout(0);
		HideLayout(1);
		cookingLayout.StartCooking();
	}

	private void ActivateCamera()
	{
		kitchenVcam.gameObject.SetActive(true);
		kitchenUIVcam.gameObject.SetActive(true);

		// The follow target is assigned once for both cameras. If no player exists yet, the next
		// call tries again.
		if (kitchenVcam.m_Follow == null)
		{
			MainCharacter player = World.GET_PLAYER;
			if (player != null)
			{
				kitchenVcam.m_Follow = player.transform;
				kitchenUIVcam.m_Follow = player.transform;
			}
		}
	}

	private void DeactivateCamera()
	{
		kitchenVcam.gameObject.SetActive(false);
		kitchenUIVcam.gameObject.SetActive(false);
	}
}
