/*
 * ScriptableObject asset describing one explosion: its type, status, sprites, material flags, the
 * mark spawned at a set frame, collider offset, sound effect and knock-back.
 */
using System.Collections.Generic;
using GlobalEnum;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Data/Explosion Data", fileName = "ExplosionData_")]
public class ExplosionData : ScriptableObject
{
	public ExplosionID id;
	public ExplosionType explosionType;
	public BaseStatus status;
	public string prefixNameSprite;
	public bool useCustomMat;
	public bool useNonSiltMat;
	public bool hideShake;
	public Color color;
	public Vector3 offsetPosition;

	[Header("Mark Settings")]
	public MarkID markID;
	public int markSpawnAtFrame;
	public Vector3 offsetMark;

	[Header("Collider Offset")]
	public Vector2 offsetCollider;

	[Header("SFX")]
	public AudioEnum.SFXID sfxID;

	[Header("Sprites")]
	public List<ExplosionDetail> explosionDetails;

	/// <summary>
	/// 0.07 seconds per sprite frame, so 12 explosionDetails give 0.84 seconds.
	/// </summary>
	public float durationAnimation => explosionDetails.Count * .07f;

	[Header("KNOCK BACK")]
	public float durationKnockBack = .15f;
	public float powerKnockBack = .15f;
}
