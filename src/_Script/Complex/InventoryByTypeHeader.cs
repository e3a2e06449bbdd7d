using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Header that cycles through four categories as the player navigates.
/// </summary>
public class InventoryByTypeHeader : MonoBehaviour
{
	// Object ini akan di parent kan ke layout Inventory bagian ByMaterial.
	// Layout BY Material harus menggunakan UpDown2 navigation type.

	[SerializeField] private tk2dSprite typeIcon;
	[SerializeField] private TextMeshProUGUI typeText;
	[SerializeField] private tk2dBaseSprite[] typeBulletList;

    // Layout by material ini akan membuat category untuk sebanyak list.Count.
    private List<ItemEnum.MaterialType> materialList;

	// ID untuk mengatur ini object ini menampilkan sesuatu.
	private int categoryID;

	private void Awake()
	{
		materialList = new List<ItemEnum.MaterialType>();
		materialList.Add(ItemEnum.MaterialType.WOOD);
		materialList.Add(ItemEnum.MaterialType.HERB);
		materialList.Add(ItemEnum.MaterialType.OTHER);
		materialList.Add(ItemEnum.MaterialType.MINERAL);
		materialList.Add(ItemEnum.MaterialType.CONSUMABLE);

	}

	public void ChangeCategory(int _direction)
	{
		// Method dipanggil ketika player menekan navigasi.
		categoryID += _direction;
		// categoryID wraps within 0..3, so -1 becomes 3 and 4 becomes 0.
		if (categoryID < 0)
		{
			categoryID = 3;
		}
		else if (categoryID > 3)
		{
			categoryID = 0;
		}
		SetCategory();
	}

	private void SetCategory()
	{
		// Method untuk set category.
		switch (categoryID)
		{
			case 0:
				typeIcon.SetSprite("UI_Icon_Fire");
                typeText.text = "Fire";
				break;
			case 1:
				typeIcon.SetSprite("UI_Icon_Water");
				typeText.text = "Water";
				break;
			case 2:
				typeIcon.SetSprite("UI_Icon_Wind");
				typeText.text = "Wind";
				break;
			case 3:
				typeIcon.SetSprite("UI_Icon_Earth");
				typeText.text = "Earth";
				break;
		}
	}

	public int GetCategoryID
	{
		get
		{
			return categoryID;
		}
	}
}
