/*
 * Tracks progress through a row of answer slots. Set shows the first given number of slots and
 * restarts the count, and each Correct marks the next slot and advances.
 */
using System.Collections.Generic;
using UnityEngine;

public class MemoryInputCounter : MonoBehaviour
{
    [SerializeField] private List<MemoryAnswer> memoryAnswerList;
    private int cnt;

    /// <summary>
    /// _cnt must not exceed the list size. Slots past _cnt keep their previous state, so Hide is
    /// needed to clear earlier rounds.
    /// </summary>
    public void Set(int _cnt)
    {
        for (int i = 0; i < _cnt; i++)
        {
            memoryAnswerList[i].Show();
        }

        cnt = 0;
    }

    public void Hide()
    {
        for(int i = 0; i < memoryAnswerList.Count; i++)
        {
            memoryAnswerList[i].Hide();
        }
    }

    /// <summary>
    /// Marks slot cnt and advances. More calls than shown slots run past the list.
    /// </summary>
    public void Correct()
    {
        memoryAnswerList[cnt].Correct();
        cnt++;
    }
}
