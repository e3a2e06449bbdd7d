/*
 * Shows the result of a catch. Call fills in the name, weight and best-weight texts, highlights a
 * new record, fades the panel in, and plays a success effect that reveals the fish icon partway
 * through. Either confirm button closes the panel through the base handler and grants the catch,
 * either as gold or as item copies. ShowButton and HideButton separately switch the controller
 * legend and the layouts for the fishing stages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Cynobex.SpritedowAnimator;

public class GotFishUI : ChemistCustomUI
{
    [SerializeField] private TextMeshProUGUI fishNameTxt;
    [SerializeField] private TextMeshProUGUI weightTxt;
    [SerializeField] private TextMeshProUGUI bestTxt;
    [SerializeField] private tk2dSprite fishIcon;
    private FishCaught fishCaughtData;
    [SerializeField] private GameObject bestRecordTxt;
    [SerializeField] private Color bestTextColor;

    [SerializeField] private List<ControllerEnum.LegendID> fishingLegendList;
    [SerializeField] private List<ControllerEnum.LegendID> rollLegendList;
    [SerializeField] private List<ControllerEnum.LegendID> pullLegendList;
    [SerializeField] private List<ControllerEnum.LegendID> OkLegendList;

    [SerializeField] private SpriteAnimator successFX;

    [SerializeField] private AudioEnum.SFXID successSFX;
    [SerializeField] private AudioEnum.SFXID newBestSFX;

    #region Core
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        // Frame 4 of the effect turns on the icon that Call hides, so the fish appears during the
        // animation.
        successFX.AddCustomEvent(4).AddListener((BaseAnimator b) => {
            fishIcon.gameObject.SetActive(true);
        });
    }
    #endregion

    #region Function
    public void Call(FishCaught _fishCaught)
    {
        base.Call(true);
        DisableControl();

        UIManager.CHEMIST_LEGEND.Set(OkLegendList);

        fishCaughtData = _fishCaught;

        fishIcon.gameObject.SetActive(false);
        // The sprite is looked up by the fish ID's enum name, so the collection needs a sprite
        // with exactly that name.
        fishIcon.SetSprite(_fishCaught.FISH_ID.ToString());

        fishNameTxt.text = _fishCaught.FISH_NAME;
        // Weights show two decimals, so 3.456 becomes 3.46.
        weightTxt.text = _fishCaught.LBS.ToString("0.00");
        bestTxt.text = _fishCaught.LBS_BEST.ToString("0.00");

        if (fishCaughtData.IS_BEST)
        {
            weightTxt.color = bestTextColor;
        }
        else
        {
            weightTxt.color = StaticParameter.DEFAULT_COLOR;
        }
        bestRecordTxt.SetActive(fishCaughtData.IS_BEST);

        SetAlpha(0);
        // The panel fades in from 0.5 to 0.8 s and control returns only after that; the effect and
        // sound start at 0.5 s from a separate delayed call.
        LeanTween.value(0, 1, 0.3f).setDelay(0.5f).setOnUpdate((float _a) => {
            SetAlpha(_a);
        }).setOnComplete(() => {
            EnableControl();
        });

        LeanTween.delayedCall(0.5f, () => {
            successFX.PlayStartingAtFrame(0, true, false, LoopType.repeat);

            Chemist_SFX.PLAY_SFX_UI(successSFX);
        });
    }

    /// <summary>
    /// Left empty so directional input does nothing on this panel.
    /// </summary>
    public override void Navigate(int _x, int _y)
    {
    }

    public override void OnXButtonPress()
    {
        GetFish();
    }

    public override void OnCircleButtonPress()
    {
        GetFish();
    }

    private void GetFish()
    {
        base.OnCircleButtonPress();

        //get item and gold on tackle box
        if (fishCaughtData.ITEM_ID == ItemEnum.ItemID.KEY_ITEM_LEANO_CONFESS_01 && ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_LEANO_CONFESS_FISHINGFINISH) != EventState.COMPLETED)
        {
            // This runs only while the event is not yet COMPLETED, so the completion and the enemy
            // pool refresh happen once.
            ChemistEventManager.COMPLETE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_LEANO_CONFESS_FISHINGFINISH);
            BattleController.Instance.enemyPoolingController.COMMAND("REFRESH");
        }

        // Gold and items are exclusive: a positive GOLD grants only gold, and otherwise QTY item
        // copies are added, none when QTY is 0 or less.
        if (fishCaughtData.GOLD > 0)
        {
            PlayerData.AddGold(fishCaughtData.GOLD);
        }
        else
        {
            for (int i = 0; i < fishCaughtData.QTY; i++)
            {
                // Each added object is a new ItemData instance filled by CloneItem from the data
                // looked up by ITEM_ID.
                ItemData _item = new ItemData();
                _item.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(fishCaughtData.ITEM_ID));

                PlayerData.AddItem(_item);
            }
        }
    }

    public void ShowButton(string s)
    {
        // THROW, ROLL and PULL set their legend and hide every layout. BACKUI shows the layouts
        // and leaves the legend as it was. Any other string hides the layouts without touching the
        // legend.
        bool _active = false;
        switch (s)
        {
            case "THROW":
                UIManager.CHEMIST_LEGEND.Set(fishingLegendList);
                _active = false;
                break;

            case "ROLL":
                UIManager.CHEMIST_LEGEND.Set(rollLegendList);
                _active = false;
                break;

            case "PULL":
                UIManager.CHEMIST_LEGEND.Set(pullLegendList);
                _active = false;
                break;

            case "BACKUI":
                _active = true;
                break;
        }

        for(int i=0; i<layoutList.Count; i++)
        {
            layoutList[i].gameObject.SetActive(_active);
        }
    }

    public void HideButton()
    {
        UIManager.CHEMIST_LEGEND.Hide();
    }
    #endregion
}
