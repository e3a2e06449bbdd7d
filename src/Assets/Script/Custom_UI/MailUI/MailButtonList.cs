/*
 * Mail list button class that declares no members beyond ChemistCustomButton.
 */
using GooglePlayGames.BasicApi.SavedGame;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class MailButtonList : ChemistCustomButton
{
    #region METHOD
    #endregion
}
