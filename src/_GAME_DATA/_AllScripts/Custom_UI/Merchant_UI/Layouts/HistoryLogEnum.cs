/*
 * Categories for HistoryLogManager entries; KEY_ITEM is the only one defined.
 */
namespace HistoryLogEnum
{
    public enum HISTORY_LOG_TYPE
    {
        KEY_ITEM
    }
}
