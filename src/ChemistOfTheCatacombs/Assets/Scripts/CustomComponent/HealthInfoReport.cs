/*
 * Fills a fixed pool of NPC health rows, one row per NPC in list order, so row i shows NPC i. Each
 * fill first hides the pool's first six rows. SetHealthInfoList also shows each row's decay cause,
 * while Call leaves it untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HealthInfoReport : MonoBehaviour
{
    [SerializeField] private List<NpcHealthInfoList> healthInfoList = default;

    private int totalNpcCnt = default;
    private int npcCnt = default;

    public EventHandler OnHealthReportComplete = default;

    /// <summary>
    /// The area's NPC list must not hold more entries than healthInfoList.
    /// </summary>
    public void Call(TownAreaDataSO _data)
    {
        ClearNpcList();

        List<NPCEnum.NpcID> npcList = _data.GetTownAreaNpcList;

        for (int i = 0; i < npcList.Count; i++)
        {
            healthInfoList[i].gameObject.SetActive(true);
            healthInfoList[i].SetNpcHealth(npcList[i]);
        }
    }

    public void SetHealthInfoList(List<NPCEnum.NpcID> _npcList)
    {
        ClearNpcList();

        for (int i = 0; i < _npcList.Count; i++)
        {
            healthInfoList[i].SetNpcHealth(_npcList[i]);
            healthInfoList[i].gameObject.SetActive(true);
            healthInfoList[i].ShowDecayCause();
        }
    }

    /// <summary>
    /// Reveals the row at npcCnt after a 0.2 s delay tween and then advances npcCnt; once npcCnt
    /// reaches totalNpcCnt it raises OnHealthReportComplete instead.
    /// </summary>
    private void ShowNpcHealthInfo(object sender = null, EventArgs e = null)
    {
        if (npcCnt < totalNpcCnt)
        {
            LeanTween.value(0f, 1f, 0.2f).setOnComplete(() =>
            {
                healthInfoList[npcCnt].gameObject.SetActive(true);
                healthInfoList[npcCnt].ShowDecayCause();

                npcCnt++;
            });
        }
        else
        {
            OnHealthReportComplete(this, System.EventArgs.Empty);
        }
    }

    public void ClearNpcList()
    {
        // Hides exactly six rows, so healthInfoList needs at least six entries.
        for (int i = 0; i < 6; i++)
        {
            healthInfoList[i].gameObject.SetActive(false);
        }
    }
}
