/*
 * Mail screen class that adds no members to ChemistCustomUI.
 */
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

public class MailUI : ChemistCustomUI
{
    #region METHOD
    #endregion
}
