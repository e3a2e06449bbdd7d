/*
 * Three difficulty levels numbered 0 to 2, so an unset DifficultyLevel field reads as EASY.
 */
namespace DifficultyEnum
{
    public enum DifficultyLevel
    {
        EASY,
        MEDIUM,
        HARD,
    }
}
