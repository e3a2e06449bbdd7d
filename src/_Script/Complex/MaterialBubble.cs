/*
 * Animates a material icon inside a bubble. Set fades and scales it in, then it bobs up and down
 * while its owner calls MaterialBubbleUpdate each frame. Init and Remove park it off screen and
 * stop the updates.
 */
using UnityEngine;

public class MaterialBubble : MonoBehaviour
{
	private enum MaterialBubbleState
	{
		NONE,
		UP,
		DOWN,
	}

	private MaterialBubbleState animationState;

	private float startY;
	private float destY;
	private int bubbleFloatingID;

	[SerializeField] tk2dSprite materialIcon;
	[SerializeField] tk2dSprite bubbleFrame;

	[HideInInspector] public bool isActive = false;

	public void Init()
	{
		// Parked off screen and inactive until Set is called.
		transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
		isActive = false;
	}

	public void MaterialBubbleUpdate()
	{
		// Returns early while inactive, so a removed bubble does not move.
		if (!isActive) { return; }

		Vector3 pos = transform.localPosition;
		switch (animationState)
		{
			case MaterialBubbleState.UP:
				// Moves at 5 units per second. The 3-unit rise to destY takes about 0.6 s, and the
				// fall takes the same.
				pos.y += 5.0f * Time.deltaTime;
				if (pos.y >= destY)
				{
					pos.y = destY;
					animationState = MaterialBubbleState.DOWN;
				}
				break;
			case MaterialBubbleState.DOWN:
				pos.y -= 5.0f * Time.deltaTime;
				if (pos.y <= startY)
				{
					pos.y = startY;
					animationState = MaterialBubbleState.UP;
				}
				break;
			// NONE holds the bubble still until the fade tween starts updating.
			case MaterialBubbleState.NONE:
				break;
		}
        transform.localPosition = pos;
	}

	/// <summary>
	/// i staggers the appear tweens by 0.05 s each, so i = 3 starts after 0.15 s.
	/// </summary>
	public void Set(ItemEnum.ItemID _itemID, int i = 0)	
	{
		Color color = materialIcon.color;
		color.a = 0f;
		materialIcon.color = color;
		bubbleFrame.color = color;
		transform.localScale = StaticParameter.VECTOR_ZERO;
		string iconName = ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID).itemIconName;
		materialIcon.SetSprite(iconName);
        // The bob range is based on the current local position, so the bubble must be placed
        // before Set is called.
        startY = transform.localPosition.y;
		destY = startY + 3.0f;
		animationState = MaterialBubbleState.NONE;
		LeanTween.scale(gameObject, StaticParameter.VECTOR_ONE, 0.1f).setDelay(0.05f * i);
		LeanTween.value(gameObject, 0f, 1f, 0.1f).setDelay(0.05f * i).setOnUpdate(delegate(float _value)
		{
			color.a = _value;
			materialIcon.color = color;
			bubbleFrame.color = color;
			// Bobbing starts with the first fade update, not at the end of the fade.
			animationState = MaterialBubbleState.UP;
        });
		isActive = true;
    }

	public void Remove()
	{
		transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
		isActive = false;
	}
}
