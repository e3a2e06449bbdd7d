/*
 * Declares character categories and genders, with genders fixed at 0 and 1.
 */
namespace CharacterIDEnum{
    public enum CharacterType{
        NONE,
        PLAYER,
        ENEMY,
        NPC,
        ANIMAL,
        RESOURCES
    }

    public enum CharacterGender{
        MALE = 0,
        FEMALE = 1
    }
}
