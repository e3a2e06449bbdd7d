/*
 * Holds one shared integer sorting-order constant in the GlobalEnum namespace.
 */
namespace GlobalEnum
{
    public static class LayerSortingOrderType
    {
        public const int AboveObject = 23;
    }
}
