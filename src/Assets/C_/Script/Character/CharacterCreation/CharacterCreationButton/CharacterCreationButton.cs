/*
 * A character-creation menu button that extends ChemistCustomButton with a pair of page arrows, a
 * label, an icon and an optional edit icon. The arrows are shown while the cursor hovers and get
 * their per-frame update through ChemistButtonUpdate. OnPropsChange presses one arrow or the other
 * according to the sign of its input. ButtonInDevelopment and DisableArrow switch the arrow
 * behaviour off by clearing useArrow, and nothing in this class sets it back.
 */
using UnityEngine;
using TMPro;

namespace CharacterCreation
{
    public class CharacterCreationButton : ChemistCustomButton
    {
        /// <summary>
        /// When false, hovering no longer shows or hides the arrows, and OnPropsChange and
        /// ChemistButtonUpdate skip them; arrows that are already visible stay visible.
        /// </summary>
        private bool useArrow = true;

        [SerializeField]
        protected ChemistPageButton leftArrow;
        [SerializeField]
        protected ChemistPageButton rightArrow;

        [SerializeField]
        private TextMeshProUGUI buttonText;
        [SerializeField]
        private tk2dSprite characterCreationButtonIcon;


        [SerializeField]
        private tk2dSprite editIcon;

        [SerializeField]
        private GameObject inDevelopemnt;

        protected override void InitChemistButton()
        {
            base.InitChemistButton();
            leftArrow.gameObject.SetActive(false);
            rightArrow.gameObject.SetActive(false);
            editIcon.gameObject.SetActive(false);
            buttonText.text = "Type 1";
        }

        public override void OnCursorIn(bool withSFX = true)
        {
            base.OnCursorIn(withSFX);
            if (useArrow)
            {
                leftArrow.gameObject.SetActive(true);
                rightArrow.gameObject.SetActive(true);
            }
        }

        public override void OnCursorLeave()
        {
            base.OnCursorLeave();
            if(useArrow)
            {
                leftArrow.gameObject.SetActive(false);
                rightArrow.gameObject.SetActive(false);
            }
        }

        public override void ChemistButtonUpdate()
        {
            base.ChemistButtonUpdate();
            if(useArrow)
            {
                rightArrow.ChemistPageButtonUpdate();
                leftArrow.ChemistPageButtonUpdate();
            }
        }

        /// <summary>
        /// Acts only while the button is hovered: a positive _x presses the right arrow, a negative
        /// one the left, and zero does nothing.
        /// </summary>
        public void OnPropsChange(int _x)
        {
            if (!onButtonHover)
                return;

            if(useArrow)
            {
                if(_x > 0)
                {
                    rightArrow.Press();
                }
                else if(_x < 0)
                {
                    leftArrow.Press();
                }
            }
        }

        public bool GetButtonHoverState
        {
            get
            {
                return this.onButtonHover;
            }
        }

        public bool getButtonHoverStatus()
        {
            return this.onButtonHover;
        }

        /// <summary>
        /// Showing the edit icon also replaces the label with a name prompt; passing false hides
        /// the icon but leaves the label as it was.
        /// </summary>
        public void SetButtonIcon(string _iconString, bool _editIcon = false)
        {
            characterCreationButtonIcon.SetSprite(_iconString);
            editIcon.gameObject.SetActive(_editIcon);
            if(_editIcon)
            {
                buttonText.text = "Enter your name";
            }
        }

        public void SetButtonContentText(string _text)
        {
            buttonText.text = _text;
        }

        public void ButtonInDevelopment()
        {
            inDevelopemnt.SetActive(true);
            useArrow = false;
        }

        public void DisableArrow()
        {
            useArrow = false;
        }
    }
}
