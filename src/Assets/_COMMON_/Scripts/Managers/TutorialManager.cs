//Core Namespaces
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public static class TutorialManager {
    #region VARIABLES
    /// <summary>
    /// Keyed by the name of each TutorialEnum.TutorialID and not by the enum value itself, so saved
    /// data matches by name.
    /// </summary>
    public static TutorialFlagDict TUTORIAL_FLAG;
    #endregion

    public static void INIT() {
        RESET();
    }

    public static void RESET() {
        // A new dictionary is built each time, with every enum ID set to ACTIVE, so every ID has a
        // key before any get or set.
        TUTORIAL_FLAG = null;
        TUTORIAL_FLAG = new TutorialFlagDict();
        List<TutorialEnum.TutorialID> _newtutorialIDList = System.Enum.GetValues(typeof(TutorialEnum.TutorialID)).Cast<TutorialEnum.TutorialID>().ToList();

        for (int i = 0; i < _newtutorialIDList.Count; i++) {
            string _key = _newtutorialIDList[i].ToString();
            TUTORIAL_FLAG.Add(_key, TutorialEnum.TutorialState.ACTIVE);
        }
    }
    #region BASIC FUNCTIONS
    public static void SET_TUTORIAL_STATE(TutorialEnum.TutorialID _tutorialID, TutorialEnum.TutorialState _tutorialState) {
        string _key = _tutorialID.ToString();
        TUTORIAL_FLAG[_key] = _tutorialState;
    }

    public static TutorialEnum.TutorialState GET_TUTORIAL_STATE(TutorialEnum.TutorialID _tutorialID) {
        string _key = _tutorialID.ToString();
        return TUTORIAL_FLAG[_key];
    }

    public static string GET_TUTORIAL_TITLE(TutorialEnum.TutorialID _tutorialID) {
        string _itemDescription = "????????";

        string _key = _tutorialID.ToString();
        // Until a tutorial is PLAYED, the question-mark placeholder is returned in place of its
        // localized title.
        if(TUTORIAL_FLAG[_key] == TutorialEnum.TutorialState.PLAYED) {
            _itemDescription = FungsiJagat.GetLocalizeText("Tutorial/TUTORIAL_" + _tutorialID.ToString() + "_TITLE");
        }
        return _itemDescription;
    }
    #endregion

    #region SAVE SYSTEM
    public static void SAVE() {
        SaveSystemManager.saveObject.tutorialFlag = TUTORIAL_FLAG;
    }

    public static void LOAD(SaveObject save) {
        // A save without tutorial data rebuilds the defaults instead of keeping the current flags.
        if (save.tutorialFlag == null) {
            RESET();
            return;
        }

        TutorialFlagDict _tutorialFlag = save.tutorialFlag;
        string _key;
        TutorialEnum.TutorialState _value = TutorialEnum.TutorialState.ACTIVE;

        // Saved entries are written over the current dictionary, so IDs that are missing from the
        // save keep their current state and saved names that are not in the enum are added as new
        // keys.
        for (int i = 0; i < _tutorialFlag.Count; i++) {
            _key = _tutorialFlag.ElementAt(i).Key;
            _value = _tutorialFlag.ElementAt(i).Value;

            TUTORIAL_FLAG[_key] = _value;
        }
    }
    #endregion
}
