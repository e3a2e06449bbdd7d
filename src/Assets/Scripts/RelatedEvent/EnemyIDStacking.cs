/*
 * Serializable pairing of an enemy type, stored as its enum name, with a count.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyIDStacking
{
	[HideInInspector]
	public string enemyID;

	public int enemyCount;

	public MonsterEnum.MonsterID GetEnemyID
	{
		get
		{
			// A name that cannot be parsed reads back as GREEN_BLOB.
			if (!Enum.TryParse<MonsterEnum.MonsterID>(enemyID, out var result))
			{
				return MonsterEnum.MonsterID.GREEN_BLOB;
			}
			return result;
		}
		set
		{
			enemyID = value.ToString();
		}
	}
}
