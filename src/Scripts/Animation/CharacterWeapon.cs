/*
 * Holds the UI icon and name fields for a tool plus a list of main tools, and sets the selected
 * main index to 0 on `Awake`.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using System.Collections.Generic;

namespace CharacterChemist.Animation
{
    public class CharacterWeapon : MonoBehaviour
    {
        #region Public Properties

        public Image toolsIcon;
        public Text toolsName;

        #endregion

        #region Private Properties
        public List<ToolsData> mainToolsList;

        #endregion

        #region Private Methods


        int selectedMainIndex;

        private void Awake()
        {
            selectedMainIndex = 0;
        }

        private void OnDestroy()
        {
          
        }

        #endregion
    }
}
