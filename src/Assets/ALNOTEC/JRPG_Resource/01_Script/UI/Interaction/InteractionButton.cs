/*
 * Drives one icon button in an interaction row for talking to an NPC or handling the dog. A
 * SetInteractionButton overload turns an action enum into a sprite animation ID, freezes the icon
 * on its first frame and records rest positions from wherever the button currently sits. Hovering
 * plays the animation looping at full size and colour, and leaving freezes it again. A containing
 * layout calls SetInteractionButtonState to shrink, darken and push back the buttons beside the
 * hovered one. Rest positions are captured inside SetInteractionButton, so the button must already
 * be placed before that call.
 */
using UnityEngine;
using TMPro;
using Cynobex.SpritedowAnimator;
using ItemEnum;
using InteractionEnum;

public class InteractionButton : ChemistCustomButton
{
	[SerializeField] private SpriteAnimator spriteAnim;
	[SerializeField] private tk2dSprite tickSprite;

	[Space()]
	[SerializeField] private TextMeshProUGUI giftCntTxt;

	private SpriteRenderer sprite;
	/// <summary>
	/// Animation ID chosen by the last SetInteractionButton call; InteractionLayout also passes it
	/// on as a text key.
	/// </summary>
	[HideInInspector] public string interactionAnimID;

	private UnityEngine.Vector3 activePosition, inactivePosition_1, inactivePosition_2;
	/// <summary>
	/// Slot index in the layout row, which InteractionLayout compares against 0 and col - 1 to
	/// decide which neighbours to show.
	/// </summary>
	[HideInInspector] public int interactionID;

	[SerializeField] private GameObject buttonContent;
	[SerializeField] private GameObject qtyInfoObject;

	private readonly UnityEngine.Vector3 SCALE_01 = new UnityEngine.Vector3(0.8f, 0.8f, 0.8f);
	private readonly UnityEngine.Vector3 SCALE_02 = new UnityEngine.Vector3(0.5f, 0.5f, 0.5f);

	private readonly Color COLOR_01 = new Color(0.7f,0.7f,0.7f);
	private readonly Color COLOR_02 = new Color(0.3f, 0.3f, 0.3f);

	private const string TALK_INTERACTION_ID = "UI_ANIM_INTERACTION_TALK";
	private const string GIFT_INTERACTION_ID = "UI_ANIM_INTERACTION_GIFT";
	private const string QUEST_INTERACTION_ID = "UI_ANIM_INTERACTION_QUEST";
	private const string CONFESS_INTERACTION_ID = "UI_ANIM_INTERACTION_CONFESS";
	private const string DATE_INTERACTION_ID = "UI_ANIM_INTERACTION_DATE";
	private const string LEAVE_INTERACTION_ID = "UI_ANIM_INTERACTION_LEAVE";

	private const string PET_INTERACTION_ID = "UI_ANIM_INTERACTION_DOG_PET";
	private const string FEED_INTERACTION_ID = "UI_ANIM_INTERACTION_DOG_FEED";
	private const string FIND_NPC_INTERACTION_ID = "UI_ANIM_INTERACTION_DOG_FIND_NPC";

	private ItemID giftID;

	protected override void InitChemistButton()
	{
		base.InitChemistButton();
		// Cached renderer of the animated icon, tinted by SetInteractionButtonColor and
		// DisableButton.
		sprite = spriteAnim.GetComponent<SpriteRenderer>();
	}

	#region NPC Interaction Method

	public void SetInteractionButton(NpcInteractionType _action, int _id) {
		// An action not listed here leaves interactionAnimID at its previous value.
		switch (_action)
		{
			case NpcInteractionType.TALK:
				interactionAnimID = TALK_INTERACTION_ID;
				break;
			case NpcInteractionType.GIFT:
				interactionAnimID = GIFT_INTERACTION_ID;
				break;
			case NpcInteractionType.QUEST:
				interactionAnimID = QUEST_INTERACTION_ID;
				break;
			case NpcInteractionType.CONFESS:
				interactionAnimID = CONFESS_INTERACTION_ID;
				break;
			case NpcInteractionType.DATE:
				interactionAnimID = DATE_INTERACTION_ID;
				break;
			case NpcInteractionType.LEAVE:
				interactionAnimID = LEAVE_INTERACTION_ID;
				break;
		}
		// The gift quantity badge stays hidden until SetInteractionGift shows it again.
		qtyInfoObject.SetActive(false);
		spriteAnim.SetFallbackAnimation(interactionAnimID, LoopType.repeat);
		// Starting playback and then stopping at frame 0 leaves the icon idle on its first frame
		// until it is hovered.
		spriteAnim.PlayStartingAtFrame(interactionAnimID, 0, false, false, LoopType.repeat);
		spriteAnim.GotoAndStop(0);
		SetInteractionIcon();

		// buttonID carries the action's enum value, while interactionID carries the slot index.
		buttonID = (int)_action;
		interactionID = _id;
	}

	#endregion

	#region Dog Interaction Method

	public void SetInteractionButton(DogInteractionType _action, int _id)
	{
		switch (_action)
		{
			case DogInteractionType.PET:
				interactionAnimID = PET_INTERACTION_ID;
				break;
			case DogInteractionType.FEED:
				interactionAnimID = FEED_INTERACTION_ID;
				break;
			case DogInteractionType.FIND_NPC:
				interactionAnimID = FIND_NPC_INTERACTION_ID;
				break;
			case DogInteractionType.LEAVE:
				interactionAnimID = LEAVE_INTERACTION_ID;
				break;
		}

		spriteAnim.PlayStartingAtFrame(interactionAnimID, 0, false, false, LoopType.repeat);
		spriteAnim.GotoAndStop(0);
		SetInteractionIcon();

		buttonID = (int)_action;
		interactionID = _id;
	}

	#endregion

	public override void OnCursorIn(bool withSFX = false)
	{
		base.OnCursorIn(withSFX);

		// Restarts the icon from frame 0 and loops it while the cursor stays over the button.
		spriteAnim.PlayStartingAtFrame(interactionAnimID, 0, false, false, Cynobex.SpritedowAnimator.LoopType.repeat);

		SetInteractionButtonScale(StaticParameter.VECTOR_ONE);
		SetInteractionButtonColor(StaticParameter.DEFAULT_COLOR);

		// Brings the button to its front depth of z -15, which undoes any depth and x shift set by
		// SetInteractionButtonState.
		transform.localPosition = activePosition;
	}
	public override void OnCursorLeave()
	{
		spriteAnim.GotoAndStop(0);
		base.OnCursorLeave();
	}

	public override void DisableButton()
	{
		spriteAnim.GotoAndStop(0);
		sprite.color = StaticParameter.DISABLE_UI_COLOR;
		base.DisableButton();
	}

	/// <summary>
	/// State 1 marks a direct neighbour of the hovered button: 0.8 scale, light grey, z -10 at its
	/// own x. States 2 and 3 mark the button two slots to the right or left: darker grey at z -5,
	/// with x moved 5 units back toward the hovered button, and state 3 also shrinks to 0.5. For
	/// example, slot 2 at x 36 in state 2 lands at x 31. Any other value changes nothing.
	/// </summary>
	public void SetInteractionButtonState(int _state)
	{
		Vector3 tempPos = StaticParameter.VECTOR_ZERO;
		switch (_state)
		{
			case 1:
				SetInteractionButtonScale(SCALE_01);
				SetInteractionButtonColor(COLOR_01);
				transform.localPosition = inactivePosition_1;
				spriteAnim.Stop();
				break;
			case 2:
				SetInteractionButtonScale(SCALE_01);
				SetInteractionButtonColor(COLOR_02);
				tempPos = inactivePosition_2;
				tempPos.x = tempPos.x - 5;
				transform.localPosition = tempPos;
				spriteAnim.Stop();
				break;
			case 3:
				SetInteractionButtonScale(SCALE_02);
				SetInteractionButtonColor(COLOR_02);
				tempPos = inactivePosition_2;
				tempPos.x = tempPos.x + 5;
				transform.localPosition = tempPos;
				spriteAnim.Stop();
				break;
		}
	}

	public void SetInteractionGift(ItemID _itemID)
	{
		this.giftID = _itemID;
		// The count comes from the player's inventory total for that item.
		int qty = PlayerData.GetTotalItem(_itemID);
		this.giftCntTxt.color = StaticParameter.DEFAULT_COLOR;
		// Zero or negative totals both display "0" in red, while a positive total shows its number
		// in the default colour.
		if (qty > 0) {
			this.giftCntTxt.text = ""+ qty;
		}
		else
		{
			this.giftCntTxt.text = "0";
			this.giftCntTxt.color = StaticParameter.RED_TEXT_COLOR;
		}

		this.qtyInfoObject.SetActive(true);
	}

	private void SetInteractionButtonScale(Vector3 _scale) {
		buttonContent.transform.localScale = _scale;
	}

	/// <summary>
	/// The icon, frame and tick mark share one tint, so the whole button dims together.
	/// </summary>
	private void SetInteractionButtonColor(Color _color) {
		this.sprite.color = _color;
		this.buttonFrame.color = _color;
		this.tickSprite.color = _color;
	}

	/// <summary>
	/// Captures three rest positions that differ only in z, keeping x and y as placed: -15 for
	/// hovered, -10 for direct neighbours and -5 for outer neighbours.
	/// </summary>
	private void SetInteractionIcon() {
		spriteAnim.GotoAndStop(0);

		activePosition = transform.localPosition;
		activePosition.z = -15f;

		inactivePosition_1 = transform.localPosition;
		inactivePosition_1.z = -10f;

		inactivePosition_2 = transform.localPosition;
		inactivePosition_2.z = -5f;
	}

	/// <summary>
	/// Write-only; shows or hides the tick mark object.
	/// </summary>
	public bool tick { set { tickSprite.gameObject.SetActive(value); } }
}
