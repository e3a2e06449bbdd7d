/*
 * ScriptableObject asset for one mark: its sprite prefix, offset, optional multiple sprites, and
 * display and fade-out durations.
 */
using GlobalEnum;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Data/Mark Data", fileName = "MarkData_")]
public class MarkData : ScriptableObject
{
	public MarkID id;
	public string prefixSpriteName;
	public Vector3 offset;

	[Header("Multiple Asset")]
	public bool useMultile;
	public int totalSprite;

	[Header("Settings Duration")]
	public float duration;
	public float fadeOutTime;
}
