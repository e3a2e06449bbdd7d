/*
 * A hair-style choice button that shows the head sprite for a style ID and a tick when it is
 * selected. SetHairSprite reads the gender from PlayerData, so it should be called after the
 * gender is set. Any gender other than MALE uses the female prefix; e.g. a female player with ID 2
 * gets FEMALE_HAIR followed by 2.
 */
using UnityEngine;

namespace CharacterCreation
{
    public class CharacterCreationHairButton : ChemistCustomButton
    {
        private const string MALE_HAIR = "UI_CHARACTER_HEAD_MALE_";
        private const string FEMALE_HAIR = "UI_CHARACTER_HEAD_FEMALE_";

        [SerializeField]
        private tk2dSprite hairSprite;

        [SerializeField]
        private GameObject tickObject;

        public void SetHairSprite(int _id)
        {
            string stringHair = MALE_HAIR;
            if(PlayerData.GENDER == CharacterIDEnum.CharacterGender.MALE)
            {
                stringHair = MALE_HAIR + _id;
            }
            else
            {
                stringHair = FEMALE_HAIR + _id;
            }
            hairSprite.SetSprite(stringHair);
        }

        public bool setSelectedFrame
        {
            set
            {
                tickObject.SetActive(value);
            }
        }
    }
}
