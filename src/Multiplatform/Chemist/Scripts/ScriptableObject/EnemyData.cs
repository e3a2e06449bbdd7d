/*
 * ScriptableObject asset defining one enemy. It holds identity, level, category, spawn areas,
 * status and kill rules, collider, raycast and shadow geometry, the AI logic list, and a shield
 * flag. Text getters build localization keys from the monster ID, so the display name and details
 * come from localized text rather than monsterName. The location getter joins the localized names
 * of every spawn area.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using GlobalEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Enemy Data", fileName = "Enemy_Data_")]
public class EnemyData : ScriptableObject
{
	public Sprite icon;
	public SingleUnityLayer layer;
	public string monsterName;
	public int spawnTime;
	public MonsterEnum.MonsterID monsterID;
	public int level;
	public MonsterEnum.MonsterCategory monsterCategory;
	public MonsterEnum.MonsterType monsterType;
	public CharacterIDEnum.CharacterType characterType;
	public List<FieldID> spawnAreaList;
	public int index;

	[Header("Status")]
	public int atkMultiplier;
	public BaseStatus enemyStatus;

	[Header("Rules")]
	[SerializeField] private Rules _rulesToKill;
	public Rules RulesToKill { get { return _rulesToKill; } }

	[Header("Offset Emoticon")]
	public Vector2 offsetEmoticon;

	[Header("Offset pivot Z Sprite")]
	public float zPivotSprite = 0;

	[Header("Collider")]
	public bool hideCollider;
	public float sizeRadiusCollider;
	public Vector2 offsetSizeRadiusCollider;

	[Header("Collider Capsule")]
	public Vector2 sizeColliderCapsule_vertical;
	public Vector2 sizeColliderCapsule_horizontal;
	public Vector2 offsetColliderCapsule;


	[Header("Raycast")]
	public float rayDistance = 10;
	public float rayRadius = 1;

	[Header("Shadow")]
	public Vector2 sizeShadow = new Vector2(1, 1);
	public Vector2 offsetShadow;
	public Vector2 sizeShadowLeRi = new Vector2(1, 1);
	public bool useShadowFlip;

	[Header("Common")]
	public bool useKnockBack;
	public bool isUseLifetime;
	public List<AILogic> listLogic;


	[Header("Shield / Armor")]
	public bool isEnemyShieldArmor;

	/// <summary>
	/// Leaves listLogic as an empty, non-null list, whether it was null or filled.
	/// </summary>
	public void ResetLogics()
	{
		if (listLogic == null)
		{
			listLogic = new List<AILogic>();
		}
		else
		{
			listLogic.Clear();
		}
	}

	/// <summary>
	/// Wraps the localized name in a red rich-text color tag.
	/// </summary>
	public string monsterNameWithColor
	{
		get
		{
			return "<#ff1d1d>" + GetMonsterName + "</color>";
		}

	}

	/// <summary>
	/// Key format is "Monster/MONSTER_" plus the enum name plus "_NAME".
	/// </summary>
	public string GetMonsterName
	{
		get
		{
			return FungsiJagat.GetLocalizeText("Monster/MONSTER_" + monsterID.ToString() + "_NAME");
		}
	}

	public string GetMonsterDetail
	{
		get
		{
			return FungsiJagat.GetLocalizeText("Monster/MONSTER_" + monsterID.ToString() + "_DETAILS");
		}
	}

	/// <summary>
	/// Joins the localized "Location/" names with ", " and no trailing separator. Two areas A and B
	/// give "A, B". An empty list gives "".
	/// </summary>
	public string GetMonsterLocation
	{
		get
		{
			string final = "";
			string text = "";
			for (int i = 0; i < spawnAreaList.Count; i++)
			{
				text = FungsiJagat.GetLocalizeText("Location/" + spawnAreaList[i].ToString());
				if (i < spawnAreaList.Count - 1)
				{
					final += text + ", ";
				}
				else
				{
					final += text;
				}
			}
			return final;
		}
	}
}
