using Cynobex.SpritedowAnimator;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Journal page that lists the potions wanted by accepted quests. It uses one column of `row`
/// buttons, and each quest's potion listID picks its row.
/// </summary>
public class PotionSelectLayout : JournalLayout{
   
    public override void SetJournalLayout(){
        // The pool is one column wide. Any listID used as an index later must lie in 0..row-1.
        layoutButtonPoolArray = new JournalListButton[1, row];

        for(int i=0; i<row; i++){
            JournalListButton _button = (JournalListButton)Instantiate(layoutButtonPrefab, buttonPoolTransform);
            // Each button sits buttonPositionVariation lower than the one before. With a variation
            // of 40, button 3 sits at y = -120.
            _button.transform.localPosition = new Vector3(0f,- buttonPositionVariation * i,0f);

            layoutButtonPoolArray[0, i] = _button;
            allButtonPoolList.Add(_button);
        }

        // Fills the quest rows as soon as the pool exists.
        UpdatePotionForQuest();
    }

    public void UpdatePotionForQuest(){
        QuestAcceptedStatus _questAcceptedStatus;

        int _listID = -1;
        Sprite _whiteSquare = GraphicAssets.WHITE_SQUARE;
        string _displayName;

        // Reset on every pass so the flag only reflects this run over the quest list.
        isKeyItem = false;

        //Listing all active quest
        for(int i=0; i<QuestDataManager.saveData.questAcceptedList.Count;i++){
            _questAcceptedStatus = QuestDataManager.saveData.questAcceptedList[i];

            int _currentQuestID = (int)_questAcceptedStatus.questID;
            PotionEnum.PotionID _questPotionID = _questAcceptedStatus.potionID;

            QuestData _questData = QuestDataManager.GET_QUEST_DATA_BY_ID(_questAcceptedStatus.questID);

            //If the quest is key item quest
            if((QuestEnum.QuestID)_currentQuestID >= QuestEnum.QuestID.KEY_ITEM_QUEST_1){
                //and the player has completed the quest
                if(_questAcceptedStatus.isCompleted){
                    _listID = PotionDataManager.GET_POTION_DATA_2(_questAcceptedStatus.potionID).listID;
                    _displayName = "Potion #" + string.Format(StaticParameter.POTION_NUM_FORMAT, _listID);

                    isKeyItem = true;
                    // Grants the quest's target prop and unlocks the potion, then refreshes the
                    // layout before logging.
                    InventoryManager.GET_INVENTORY_PROP_DATA(_questData.targetPropID).IncreaseQty();

                    PotionDataManager.GET_POTION_DATA_2(_questPotionID).UnlockPotion();
                    RefreshJournalLayout();

                    HistoryLogManager.AddLog(HistoryLogEnum.HISTORY_LOG_TYPE.KEY_ITEM, PotionDataManager.GET_POTION_NAME_BY_ID(_questAcceptedStatus.potionID));
                    
                    // Stops at the first completed key item quest, so quests later in the list are
                    // not drawn in this pass.
                    break;
                }
            }

             _listID = PotionDataManager.GET_POTION_DATA_2(_questAcceptedStatus.potionID).listID;

            //if the player already won this quest then there is a chance to happen
            //they accept other quest that require the same potion
            //so, this is need to break the loop to prevent other quest replace the potionID
            // if potion list for this quest is replaced
            if(QuestDataManager.GET_QUEST_WON_CNT(_questData.questID) > 0){
                // Already-won quests are skipped so they don't overwrite the row of another quest
                // that wants the same potion.
                continue;
            }

            //if the list ID is hidden then show the list with ID
            if(_listID >= 0){
                _whiteSquare = GraphicAssets.WHITE_SQUARE;

                _displayName = "Potion #" + string.Format(StaticParameter.POTION_NUM_FORMAT, _listID);
                layoutButtonPoolArray[0, _listID].SetButtonInfo(_whiteSquare,_displayName);
                // Alpha 0 hides the white square while the button stays usable.
                layoutButtonPoolArray[0, _listID].buttonImage.color = new Color(1f,1f,1f,0f);

                //Bypass the layout color restriction
                layoutButtonPoolArray[0, _listID].SetGrayScale();
                layoutButtonPoolArray[0, _listID].buttonNameText.color = StaticParameter.ENABLED_TEXT_COLOR;
            }
        }

        if(isKeyItem){
            _listID = 0;
        }

        // The cursor always returns to the top row after a refresh.
        SetLayoutColumnAndRow(0,0);
        buttonCursor.SetCursorTarget(GetCurrentActiveButton);
    }
}
