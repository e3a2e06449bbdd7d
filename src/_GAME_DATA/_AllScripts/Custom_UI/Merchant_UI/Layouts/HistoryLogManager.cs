/*
 * Collects history entries in a static list, each stamped with TimeManager's day count at the
 * moment AddLog runs. The list and its entry class are private, so AddLog is the only shown way
 * in.
 */
using System.Collections.Generic;

public static class HistoryLogManager
{
    private static List<HistoryLog> logList = new List<HistoryLog>();

    public static void AddLog(HistoryLogEnum.HISTORY_LOG_TYPE _type, string _text)
    {
        logList.Add(new HistoryLog(_type, _text, TimeManager.GET_DAY_COUNT));
    }

    private class HistoryLog
    {
        public HistoryLogEnum.HISTORY_LOG_TYPE type;
        public string text;
        public int dayCount;

        public HistoryLog(HistoryLogEnum.HISTORY_LOG_TYPE _type, string _text, int _dayCount)
        {
            type = _type;
            text = _text;
            dayCount = _dayCount;
        }
    }
}
