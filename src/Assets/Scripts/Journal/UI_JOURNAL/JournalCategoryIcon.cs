/*
 * Animates one category tab between a rest position and a raised, brighter active position, and
 * shows a badge counting new entries. The active setter only chooses the direction of travel.
 * JournalCategoryUpdate, called every frame by the header, moves the tab and fades its color until
 * it arrives.
 */
using UnityEngine;
using TMPro;

public class JournalCategoryIcon : MonoBehaviour
{
	private CategoryHeaderState animationState;
	private const float CATEGORY_SPEED = 100f;

	[SerializeField]
	private tk2dSprite headerSprite, categoryIcon, newsIcon;
	[SerializeField]
	private TextMeshProUGUI newsCountTxt;

	private Vector3 defaultPosition;
	private Vector3 activePosition;

	private void Awake(){
		defaultPosition = transform.localPosition;

		activePosition = transform.localPosition;
		// The active position sits 6 units higher and 5 units nearer on z than the rest position
		// captured at Awake.
		activePosition.y += 6f;
		activePosition.z -= 5f;

		animationState = CategoryHeaderState.NONE;
	}

	public void CheckNewContent(int _newCnt){
		// The badge and count hide when there are no new entries.
		newsIcon.gameObject.SetActive (_newCnt > 0);
		newsCountTxt.gameObject.SetActive (_newCnt > 0);
		newsCountTxt.text = _newCnt.ToString ();
	}

	public void JournalCategoryUpdate(){
		Vector3 _newPosition = transform.localPosition;
		switch(animationState){
		default:
			break;
		case CategoryHeaderState.ACTIVE:
			// Unscaled time keeps the tab moving while the game is paused. At 100 units per
			// second, the 6-unit rise takes 0.06 s.
			_newPosition.y += CATEGORY_SPEED * Time.unscaledDeltaTime;
			if (_newPosition.y >= activePosition.y) {
				_newPosition = activePosition;
				animationState = CategoryHeaderState.NONE;
			}
			UpdateColor (_newPosition.y / activePosition.y);
			transform.localPosition = _newPosition;
			break;
		case CategoryHeaderState.DEACTIVE:
			_newPosition.y -= CATEGORY_SPEED * Time.unscaledDeltaTime;
			if (_newPosition.y <= defaultPosition.y) {
				_newPosition = defaultPosition;
				animationState = CategoryHeaderState.NONE;
			}
			UpdateColor (_newPosition.y / activePosition.y);
			transform.localPosition = _newPosition;
			break;
		}
	}

	private void UpdateColor(float _color){
		// Maps the height ratio onto a brightness from 0.3 to 1.0. For example, a ratio of 0.5
		// gives 0.65, and a ratio of 1 gives full white.
		_color = (_color * 0.7f) + 0.3f;
		Color _newColor = new Color (_color, _color, _color, 1);
		headerSprite.color = _newColor;
		categoryIcon.color = _newColor;
	}
		
	public bool active{
		set{
			if (value) {
				Vector3 _vec = transform.localPosition;
				// The tab is moved to z -15 at once while rising. On arrival it snaps to the
				// active position's z.
				_vec.z = -15;
				animationState = CategoryHeaderState.ACTIVE;
				transform.localPosition = _vec;
			} else {
				animationState = CategoryHeaderState.DEACTIVE;
			}
		}
	}

	private enum CategoryHeaderState{
		NONE,
		ACTIVE,
		DEACTIVE
	}
}
