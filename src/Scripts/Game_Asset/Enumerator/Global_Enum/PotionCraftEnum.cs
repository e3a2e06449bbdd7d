/*
 * Holds the step states for the recipe layout and for the potion puzzle, each numbered from zero
 * in declaration order.
 */
using UnityEngine;

namespace PotionCraftEnum{
    public enum PotionRecipeLayoutState{
        SELECT_RECIPE,
        SET_POTION_QUANTITY,
        RECIPE_OVERWRITE_CONFIRMATION,
        SELECT_OVERWRITE_RECIPE
    }

    public enum PotionPuzzleState{
        NONE,
        ON_PUZZLE_MODE,
        ON_CRAFTING_CONFIRMATION,
        ON_CAULDRON_ACTIVE,
        ON_CRAFTING_COMPLETE
    }
}
