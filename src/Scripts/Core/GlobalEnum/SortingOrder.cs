/*
 * Sorting-order enum with a single member whose value is 50.
 */
namespace GlobalEnum
{
    public enum SortingOrder
    {
        Sorting50 = 50,
    }
}
