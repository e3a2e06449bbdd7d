/*
 * Runs the morning report screen of town area buttons. InitChemistCustomLayout wires every button
 * and lists them in grid order. SlideIn raises the panel, then CheckTownAreaData blinks flagged
 * areas one at a time, with each button's WarningComplete calling back into CheckTownAreaData for
 * the next, before player control is restored. Choosing an area slides the panel back down and
 * raises OnReviewReportComplete.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ReportLayout : ChemistGridUILayout
{
    [SerializeField] private GameObject contentContainer = default;
    [SerializeField] private HealthInfoReport healthInfoReport = default;

    private List<TownEnum.TownAreaID> townAreaIDList = default;
    private List<TownAreaButton> townAreaButtonList = default;

    private int townCheckCnt = default;

    public System.EventHandler OnReviewReportComplete = default;

    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();

        townAreaIDList = new List<TownEnum.TownAreaID>();
        townAreaButtonList = new List<TownAreaButton>();

        for (int i = 0 ; i < chemistButtonAr.GetLength(0); i++)
        {
            for (int j = 0; j < chemistButtonAr.GetLength(1); j++)
            {
                // Every non-null cell must be a TownAreaButton, or the cast throws; buttons are
                // listed by the first index, then by the second.
                TownAreaButton townAreabutton = (TownAreaButton)chemistButtonAr[i, j];

                if (townAreabutton != null)
                {
                    townAreabutton.OnButtonExecuted = ContinueToNextDay;
                    townAreabutton.OnButtonHovered = ShowAreaHealthInfo;
                    townAreabutton.WarningComplete = HealthReportComplete;

                    townAreaButtonList.Add(townAreabutton);
                    townAreaIDList.Add(townAreabutton.GetTownAreaID);
                }
            }
        }
    }

    public override ChemistCustomButton GetButtonOnNavigate(int _x, int _y)
    {
        ChemistCustomButton navigatedButton = null;

        // Vertical moves wrap between the top-left cell (0, 0) and the cell at column 1, row 2.
        // Any other move, or a missing target cell, falls through to the base navigation, which
        // then receives zeroed deltas if a wrap case matched.
        if(currentRow >= 2 && _y > 0)
        {
            currentCol = 0;
            currentRow = 0;
            _x = 0;
            _y = 0;
            navigatedButton = GetButtonByPosition(0, 0);
            SetButtonCursor(navigatedButton);
        }
        else if (currentRow == 1 && currentCol == 1 && _y < 0)
        {
            currentCol = 0;
            currentRow = 0;
            _x = 0;
            _y = 0;
            navigatedButton = GetButtonByPosition(0, 0);
            SetButtonCursor(navigatedButton);
        }
        else if (currentRow == 1 && _y > 0)
        {
            currentCol = 1;
            currentRow = 2;
            _x = 0;
            _y = 0;
            navigatedButton = GetButtonByPosition(1, 2);
            SetButtonCursor(navigatedButton);
        }
        else if (currentRow <= 0 && _y < 0)
        {
            currentCol = 1;
            currentRow = 2;
            _x = 0;
            _y = 0;
            navigatedButton = GetButtonByPosition(1, 2);
            SetButtonCursor(navigatedButton);
        }

        if (navigatedButton == null)
        {
            navigatedButton = base.GetButtonOnNavigate(_x, _y);
        }

        return navigatedButton;
    }

    private void ShowAreaHealthInfo(object sender, EventArgs e)
    {
        TownAreaButton areaButton = (TownAreaButton)sender;
    }

    private void ContinueToNextDay(object sender, EventArgs e)
    {
        DisableControl(this, System.EventArgs.Empty);

        LeanTween.moveY(contentContainer, -480f, 0.15f).setOnComplete(() =>
        {
            OnReviewReportComplete(this, System.EventArgs.Empty);
        });
    }

    public void SlideIn()
    {
        DisableControl(this, System.EventArgs.Empty);
        // Starts 480 units below, so the 0.15 s slide after a 1 s delay brings it to y = 0.
        contentContainer.transform.localPosition = new Vector3(0f, -480f, 0f);

        // The counter restarts so each report checks the areas from the first one.
        townCheckCnt = 0;
        HideCursor();

        healthInfoReport.ClearNpcList();

        LeanTween.moveY(contentContainer, 0f, 0.15f).setDelay(1f).setOnComplete(() =>
        {
            CheckTownAreaData();
        });
    }

    private void HealthReportComplete(object sender, System.EventArgs e)
    {
        CheckTownAreaData();
    }

    private void CheckTownAreaData()
    {
        if(townCheckCnt < townAreaButtonList.Count)
        {
            // Skips areas without a notification; e.g. flags [false, true, false, true] blink
            // index 1 and set the count to 2, the next callback blinks 3 and sets it to 4, and the
            // call after that re-enables control.
            while(townAreaButtonList[townCheckCnt].GetNotificationState == false)
            {
                townCheckCnt++;

                if(townCheckCnt >= townAreaButtonList.Count)
                {
                    LeanTween.value(0f, 1f, 0.2f).setOnComplete(() =>
                    {
                        EnableControl(this, System.EventArgs.Empty);
                    });

                    return;
                }
            }

            townAreaButtonList[townCheckCnt].BlinkRed();
            townCheckCnt++;
		}
        else
		{
			LeanTween.value(0f, 1f, 0.2f).setOnComplete(() =>
			{
				EnableControl(this, System.EventArgs.Empty);
			});
		}
	}

    /// <summary>
    /// Same slide-out as the event handler, callable without a sender.
    /// </summary>
    public void ContinueToNextDay()
    {
		DisableControl(this, System.EventArgs.Empty);

		LeanTween.moveY(contentContainer, -480f, 0.15f).setOnComplete(() =>
		{
			OnReviewReportComplete(this, System.EventArgs.Empty);
		});
	}
}
