/*
 * Declares three resource enums: a phase selector starting at 1, a resource ID table grouped into
 * numeric bands, and a resource type starting at 1. In ResourcesID, trees use values below 50,
 * rocks 201 to 245, small stones 300 to 315 and plants 401 to 434. Tree variant values are derived
 * from the base tree values by fixed offsets.
 */
namespace ResourcesEnum
{
    /// <summary>
    /// Used to determine Fase/item table of resources
    /// </summary>
    public enum ResourcesFase
    {
        /// <summary>
        /// Numbering starts at 1, so default(ResourcesFase), which is 0, matches no member; FASE_2
        /// is 2.
        /// </summary>
        FASE_1 = 1,
        FASE_2
    }

    public enum ResourcesID
    {
        /// <summary>
        /// Zero, so an unset or default ResourcesID reads as NONE.
        /// </summary>
        NONE,
        /*Trees*/
        TREE_CEDAR_PLAINS = 1,
        TREE_CEDAR_FOREST = 2,
        TREE_CACTUS_DESERT = 5,
        TREE_MAPLE_PLAINS = 10,
        TREE_MAPLE_FOREST = 11,
        TREE_MAPLE_SNOW = 12,
        TREE_PINE_SNOW = 15,
        TREE_OCOTILLO_DESERT = 20,
        TREE_OAK_FOREST = 25,
        /*ResourcesID cannot be assigned to multiple enum assignment, so have to create my tedious list. 
            Using + ## will not work because some asset might not follow alphabetical orders*/
        #region Foraging Assets
        //Tree
        TREE_PLAINS_01_A = TREE_CEDAR_PLAINS + 30,
        /// <summary>
        /// TREE_PLAINS_01_A resolves to 1 + 30 = 31, so the plains variants take 31 to 34.
        /// </summary>
        TREE_PLAINS_01_B = TREE_CEDAR_PLAINS + 31,
        TREE_PLAINS_02_A = TREE_CEDAR_PLAINS + 32,
        TREE_PLAINS_02_B = TREE_CEDAR_PLAINS + 33,
        /// <summary>
        /// 2 + 33 = 35, which starts right after the last plains variant at 34.
        /// </summary>
        TREE_FOREST_01_A = TREE_CEDAR_FOREST + 33,
        TREE_FOREST_01_B = TREE_CEDAR_FOREST + 34,
        TREE_FOREST_02_A = TREE_CEDAR_FOREST + 35,
        TREE_FOREST_02_B = TREE_CEDAR_FOREST + 36,
        /// <summary>
        /// 15 + 24 = 39, which follows the forest variants at 35 to 38.
        /// </summary>
        TREE_SNOW_01_A = TREE_PINE_SNOW + 24,
        TREE_SNOW_01_B = TREE_PINE_SNOW + 25,
        TREE_SNOW_02_A = TREE_PINE_SNOW + 26,
        TREE_SNOW_02_B = TREE_PINE_SNOW + 27,
        /// <summary>
        /// 5 + 38 = 43, so the desert variants take 43 to 46 and all variants fill 31 to 46 without
        /// overlap. Changing a base tree value shifts its variants and can make them collide.
        /// </summary>
        TREE_DESERT_01_A = TREE_CACTUS_DESERT + 38,
        TREE_DESERT_01_B = TREE_CACTUS_DESERT + 39,
        TREE_DESERT_02_A = TREE_CACTUS_DESERT + 40,
        TREE_DESERT_02_B = TREE_CACTUS_DESERT + 41,

        //Rocks
        ROCK_STONE = 201,
        /// <summary>
        /// Rock values have gaps; ROCK_STONE above is 201.
        /// </summary>
        ROCK_LIMESTONE_SNOW = 205,
        ROCK_LIMESTONE_PLAINS = 206,
        ROCK_LIMESTONE_DESERT = 207,
        ROCK_GRANITE_DESERT = 210,
        ROCK_GRANITE_FOREST = 211,
        ROCK_BASALT_SNOW = 215,
        ROCK_BASALT_FOREST = 216,
        ROCK_MARBLE_SNOW = 220,
        ROCK_MARBLE_DESERT = 221,
        ROCK_SAPPHIRE = 225,
        ROCK_EMERALD = 235,
        ROCK_TOPAZ = 245,

        //Small rock
        STONE_PLAINS_01_A = 300,
        /// <summary>
        /// Small stones run contiguously from 300 to 315, four per area.
        /// </summary>
        STONE_PLAINS_01_B = 301,
        STONE_PLAINS_02_A = 302,
        STONE_PLAINS_02_B = 303,
        STONE_FOREST_01_A = 304,
        STONE_FOREST_01_B = 305,
        STONE_FOREST_02_A = 306,
        STONE_FOREST_02_B = 307,
        STONE_SNOW_01_A = 308,
        STONE_SNOW_01_B = 309,
        STONE_SNOW_02_A = 310,
        STONE_SNOW_02_B = 311,
        STONE_DESERT_01_A = 312,
        STONE_DESERT_01_B = 313,
        STONE_DESERT_02_A = 314,
        STONE_DESERT_02_B = 315,

        //Plant
        PLANT_BLACK_LOTUS = 401,
        /// <summary>
        /// Implicitly 402, and each later plant adds 1, up to PLANT_CORN at 434. Inserting a member
        /// mid-list renumbers everything after it.
        /// </summary>
        PLANT_DATURA,
        PLANT_DESERT_FLARE,
        PLANT_DRAKE_ALOE,
        PLANT_HIBISCUS,
        PLANT_ITCHWEED,
        PLANT_LACRIMA,
        PLANT_ELIGO_FLOWER,
        PLANT_KONJAC,
        PLANT_ROSEMARY,
        PLANT_SAGE,
        PLANT_SUNFLOWER,
        PLANT_THYME,
        PLANT_YGGDRASIL,
        PLANT_BASIL,
        PLANT_DAISY,
        PLANT_FEVERFEW,
        PLANT_JASMINE,
        PLANT_LAVENDER,
        PLANT_LEMONBALM,
        PLANT_MUSHROOM,
        PLANT_RAINBOWDEW,
        PLANT_COLDBLOOM,
        PLANT_FOXGLOVE,
        PLANT_HOSTAS,
        PLANT_MARIGOLD,
        PLANT_ORCHID,
        PLANT_PRIMROSE,
        PLANT_ROSE,
        PLANT_SNOWBERRY,
        PLANT_POTATO,
        PLANT_COCONUT,
        PLANT_GARLIC,
        PLANT_CORN,
        #endregion
    }

    public enum ResourcesType
    {
        /// <summary>
        /// ROCK becomes 2 and PLANT 3; default 0 matches no member.
        /// </summary>
        TREE = 1,
        ROCK,
        PLANT
    }
}
