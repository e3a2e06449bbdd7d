/*
 * Serializable description of one prop an event can show, as a sprite or a prefab placed at a
 * position. Its type string is parsed into PropsType only when it is read.
 */
using System;
using UnityEngine;

[Serializable]
public class ChemistEventProps
{
	public int index;

	public string eventPropsIndex;

	public string eventPropsType;

	public Sprite eventObjectTex;

	public GameObject eventObjectPrefab;

	public Vector3 eventObjectPos;

	/// <summary>
	/// An empty or unparsable type string falls back to TEXTURE.
	/// </summary>
	public PropsType GetEventPropsType
	{
		get
		{
			if (!Enum.TryParse<PropsType>(eventPropsType, out var result))
			{
				return PropsType.TEXTURE;
			}
			return result;
		}
	}

	public void Clone(ChemistEventProps props)
	{
		index = props.index;
		eventPropsIndex = props.eventPropsIndex;
		eventPropsType = props.eventPropsType;
		eventObjectTex = props.eventObjectTex;
		eventObjectPrefab = props.eventObjectPrefab;
		eventObjectPos = props.eventObjectPos;
	}
}
