/*
 * Asset pairing an animation type with shadow offsets, where each entry gives a frame index and
 * its 2D position.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Frame Custom Data SO")]
public class FrameCustomDataSO : ScriptableObject
{
	public GlobalEnum.TypeAnimation animation = GlobalEnum.TypeAnimation.NONE;
	public List<FramePositionData> frameShadowOffset;
}

[System.Serializable]
public class FramePositionData
{
	public int frame = 0;
	public Vector2 position;
}
