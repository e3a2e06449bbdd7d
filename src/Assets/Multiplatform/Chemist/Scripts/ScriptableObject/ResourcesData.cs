/*
 * ScriptableObject asset for one harvestable resource: type, level, spawn counts, kill rules,
 * colliders, UI offsets, and a status and shadow for each of its two phases. A map resource ID and
 * the tool icon are derived from the stored data on request.
 */
using System;
using ChemistBattleAI;
using GlobalEnum;
using ResourcesEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Resources Data", fileName = "Resources_")]
public class ResourcesData : ScriptableObject
{
	public ResourcesType type;
	public ResourcesID resourcesID;
	public int level;
	/// <summary>
	/// Spawn counts for the young and mature stages, as the names say.
	/// </summary>
	public int young_Spawn;
	public int mature_spawn;

	[Header("Color")]
	public Color color;

	[Header("Tools Req")]
	public Vector3 toolsReqOffset;

	[Header("Rules")]
	[SerializeField] private Rules _rulesToKill;
	public Rules RulesToKill { get { return _rulesToKill; } }

	[Header("Fase Data")]
	public SpriteFaseData spriteFaseData;

	[Header("Collider")]
	public float colliderRadius;
	public Vector2 colliderOffset;
	public float colliderRadius2;
	public Vector2 colliderOffset2;

	[Header("Offset")]
	public Vector3 barUiOffset;
	public Vector3 positionOffset;

	[Header("Status and Shadow Fase 1")]
	public BaseStatus Status_Fase1;
	public Sprite shadowSpriteFase_1;
	public Vector2 shadowSizeFase_1;
	public Vector3 shadowOffsetFase_1;

	[Header("Status and Shadow Fase 2")]
	public BaseStatus Status_Fase2;
	public Sprite shadowSpriteFase_2;
	public Vector2 shadowSizeFase_2;
	public Vector3 shadowOffsetFase_2;

	/// <summary>
	/// Stored as text and hidden from the inspector. It is read and written through
	/// GetMapResourceID.
	/// </summary>
	[HideInInspector] public string mapResourceID;

	/// <summary>
	/// Parses the stored text into the enum. Empty or unparsable text gives NONE. The setter writes
	/// the enum name back as text.
	/// </summary>
	public MapResourceEnum.MapResourceID GetMapResourceID
	{
		get
		{
			MapResourceEnum.MapResourceID output;
			if (!Enum.TryParse(mapResourceID, out output))
				return MapResourceEnum.MapResourceID.NONE;

			return output;
		}
		set
		{
			mapResourceID = value.ToString();
		}
	}

	/// <summary>
	/// FASE_1 gives Status_Fase1. Any other phase value falls through to Status_Fase2.
	/// </summary>
	public BaseStatus GetStatus(ResourcesFase fase)
	{
		if (fase == ResourcesFase.FASE_1)
			return Status_Fase1;
		else
			return Status_Fase2;
	}

	/// <summary>
	/// Maps the resource type to the tool that harvests it: PLANT to sickle, ROCK to hammer, TREE
	/// to axe. It passes this resource's level to get the icon name. Any other type returns an
	/// empty string.
	/// </summary>
	public string GetToolsReqName()
	{
		string iconName = string.Empty;
		switch (type)
		{
			case ResourcesType.PLANT:
				iconName = ChemistUpgradeManager.GET_TOOL_ICON_NAME(WeaponTypeEnum.SICKLE, level);
				break;
			case ResourcesType.ROCK:
				iconName = ChemistUpgradeManager.GET_TOOL_ICON_NAME(WeaponTypeEnum.HAMMER, level);
				break;
			case ResourcesType.TREE:
				iconName = ChemistUpgradeManager.GET_TOOL_ICON_NAME(WeaponTypeEnum.AXE, level);
				break;
		}
		return iconName;
	}
}
