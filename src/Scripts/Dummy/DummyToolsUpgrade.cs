/*
 * Holds Inspector lists of weapon tool data for three attack slots plus the selected weapon IDs,
 * and looks up a weapon's combo animation list. ChangeTools runs on Start and from the context
 * menu.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

    public class DummyToolsUpgrade : MonoBehaviour
    {
        [Header("Selected")]
        public GlobalEnum.WeaponID WeaponID_atk1;
        public GlobalEnum.WeaponID WeaponID_atk2;
        public GlobalEnum.WeaponID WeaponID_atk3;
        
        [Header("List")]
        public List<ToolsData_Weapon> toolsAtk1;
        public List<ToolsData_Weapon> toolsAtk2;
        public List<ToolsData_Weapon> toolsAtk3;

        // Start is called before the first frame update
        void Start()
        {
            ChangeTools();
        }

        [ContextMenu("Change Tools")]
        public void ChangeTools()
        {
        }
        
        public List<GlobalEnum.TypeAnimation> GetToolsAtk(List<ToolsData_Weapon> toolsList, GlobalEnum.WeaponID id)
        {
            // Linear search that returns the first entry whose weaponID matches, so any later
            // duplicates are ignored. It returns null when nothing matches or the list is empty,
            // so callers must check.
            for (int i = 0; i < toolsList.Count; i++)
            {
                if(toolsList[i].weaponID == id)
                {
                    return toolsList[i].ComboList;
                }
            }
            return null;
        }
    }
