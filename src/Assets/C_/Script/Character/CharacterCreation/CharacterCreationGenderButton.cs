// Handles the gender selection of the character

using UnityEngine;

namespace CharacterCreation
{
    /// <summary>
    /// A gender choice button whose only addition is a write-only flag that shows or hides its tick
    /// mark.
    /// </summary>
    public class CharacterCreationGenderButton : ChemistCustomButton
    {
        [SerializeField]
        private GameObject tickObject;

        public bool setSelectedFrame
        {
            set
            {
                tickObject.SetActive(value);
            }
        }
    }
}
