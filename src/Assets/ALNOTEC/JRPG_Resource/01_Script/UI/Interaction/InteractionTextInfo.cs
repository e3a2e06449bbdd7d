/*
 * Sets one label's text from localized strings keyed under "UI/". The int overload casts to
 * NpcInteractionType, the DogInteractionType overload covers dog actions, and the string overload
 * uses its argument as the key directly.
 */
using TMPro;
using UnityEngine;
using InteractionEnum;

public class InteractionTextInfo : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI interactionText;
	[SerializeField] private tk2dBaseSprite bgSprite;

	void Awake()
    {
    }

    public void ChangeText(int _interactionID)
    {
        // The int is cast, so a value outside the listed actions leaves the text unchanged.
        switch ((NpcInteractionType)_interactionID)
        {
            case NpcInteractionType.TALK:
				interactionText.text = GetInteractionText("UI_INTERACTION_TALK");
                break;
            case NpcInteractionType.GIFT:
				interactionText.text = GetInteractionText("UI_INTERACTION_GIFT");
                break;
            case NpcInteractionType.QUEST:
				// QUEST reads "UI/UI_QUEST" rather than a UI_INTERACTION_ key.
				interactionText.text = GetInteractionText("UI_QUEST");
				break;
            case NpcInteractionType.CONFESS:
				interactionText.text = GetInteractionText("UI_INTERACTION_CONFESS");
				break;
            case NpcInteractionType.DATE:
				interactionText.text = GetInteractionText("UI_INTERACTION_DATE");
				break;
            case NpcInteractionType.LEAVE:
				interactionText.text = GetInteractionText("UI_INTERACTION_LEAVE");
				break;
        }
    }

	public void ChangeText(DogInteractionType _interactionID)
	{
		switch (_interactionID)
		{
			case DogInteractionType.PET:
				interactionText.text = GetInteractionText("UI_INTERACTION_PET");
				break;
			case DogInteractionType.FEED:
				interactionText.text = GetInteractionText("UI_INTERACTION_FEED");
				break;
			case DogInteractionType.FIND_NPC:
				interactionText.text = GetInteractionText("UI_INTERACTION_FIND");
				break;
			case DogInteractionType.LEAVE:
				interactionText.text = GetInteractionText("UI_INTERACTION_LEAVE");
				break;
		}
	}

    /// <summary>
    /// InteractionLayout passes a button's animation ID here, so the key read is "UI/" plus that
    /// ID.
    /// </summary>
    public void ChangeText(string _id)
	{
		interactionText.text = GetInteractionText(_id);
	}


	private string GetInteractionText(string _str) {
        return FungsiJagat.GetLocalizeText("UI/" + _str);
	}
}
