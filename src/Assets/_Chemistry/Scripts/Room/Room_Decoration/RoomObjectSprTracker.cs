/*
 * Holds a sprite and a position, both given to its constructor.
 */
using UnityEngine;
public class RoomObjectSpriteTracker {
	public Sprite  sprite;
	public Vector3 pos;

	public RoomObjectSpriteTracker(Sprite _sp , Vector3 _pos){
		this.sprite = _sp;
		this.pos = _pos;
	}
}
