/*
 * Shows one element icon in the research bar: Set picks the sprite named "UI_ICON_" plus the
 * element's enum name and stores a slot id. Setting match true replays the looping correct effect
 * from frame 0 at default colour, while false only dims the icon.
 */
using UnityEngine;

public class ResearchElementIcon : MonoBehaviour
{
    [SerializeField] private tk2dSprite elementIcon;
    [SerializeField] private Cynobex.SpritedowAnimator.SpriteAnimator elementCorrectFX;

    private int iconID;
    public void Set(ItemEnum.ItemProps _element, int _id)
    {
        string id = "UI_ICON_"+_element.ToString();
        elementIcon.SetSprite(id);
        iconID = _id;
    }

    public bool match
    {
        set
        {
            if (value == true)
            {
                elementCorrectFX.PlayStartingAtFrame(0, true, false, Cynobex.SpritedowAnimator.LoopType.repeat);
                elementIcon.color = StaticParameter.DEFAULT_COLOR;
            }
            else
            {
                elementIcon.color = StaticParameter.DISABLE_UI_COLOR;
            }
        }
    }

    public int GetElementIconID { get { return iconID; } }
}
