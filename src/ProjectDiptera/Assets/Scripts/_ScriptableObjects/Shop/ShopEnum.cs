/*
 * Enumerates shop identifiers, numbered implicitly from BLACKSMITH = 0 to MOON_BROOCH = 10.
 */
namespace ShopEnum
{
    public enum ShopID
    {
        BLACKSMITH,
        CARPENTER,
        FARMHOUSE,
        RANGER_POST,
        TAVERN,
        TAILOR,
        BATHHOUSE,
        FISH_SHOP,
        TOWN_HALL,
        OTTMAR_CAFE,
        MOON_BROOCH //1 item store
    }
}
