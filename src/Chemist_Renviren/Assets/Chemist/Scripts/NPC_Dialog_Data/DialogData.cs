/*
 * Serialisable dialog data: single lines tied to an NPC, random dialog sets grouped by friendship
 * level and lettered variants, gift dialogs, and dialog-room variants. A DialogData line stores
 * its NPC as text and looks up its localised text with a key built from that NPC and its content
 * key.
 */
using I2.Loc;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class DialogData
{
    #region DEFFINE  
    /// <summary>
    /// Holds the NpcID name. GetNpcID falls back to NONE on unknown text, but GetLocalizeDialog
    /// does not.
    /// </summary>
    public string npcIDString = "";
    public string dialogContent = "";


    //emotion for the next line of the dialog
    public DialogEnum.DialogEmotion dialogEmotion = DialogEnum.DialogEmotion.NORMAL;
    public DialogEnum.TypingSpeed dialogTypingSpeed = DialogEnum.TypingSpeed.NORMAL;

    public DialogData(NPCEnum.NpcID id = NPCEnum.NpcID.NONE, string cont = "")
    {
        npcIDString = id.ToString();
        dialogContent = cont;
        dialogEmotion = DialogEnum.DialogEmotion.NORMAL;
        dialogTypingSpeed = DialogEnum.TypingSpeed.NORMAL;
    }

    public void Clone(DialogData dialog)
    {
        npcIDString = dialog.npcIDString;
        dialogContent = dialog.dialogContent;

        dialogEmotion = dialog.dialogEmotion;
        dialogTypingSpeed = dialog.dialogTypingSpeed;
    }

    /// <summary>
    /// Changes only the NPC and the content, leaving emotion and typing speed as they were.
    /// </summary>
    public void Set(NPCEnum.NpcID _id = NPCEnum.NpcID.NONE, string _content = "")
    {
        npcIDString = _id.ToString();
        dialogContent = _content;
    }

    public NPCEnum.NpcID GetNpcID
    {
        get
        {
            NPCEnum.NpcID id;
            if (Enum.TryParse(npcIDString, out id))
            {
                return id;
            }
            else
                return NPCEnum.NpcID.NONE;
        }
    }

    /// <summary>
    /// Builds the localisation key "Group/&lt;content&gt;" when the content contains DIALOGROOM,
    /// and "&lt;NPC name&gt;/&lt;content&gt;" otherwise, then lets I2 Localization fill in text
    /// parameters. Enum.Parse throws when npcIDString is not an NpcID.
    /// </summary>
    public string GetLocalizeDialog
    {
        get
        {
            NPCEnum.NpcID _id = (NPCEnum.NpcID)Enum.Parse(typeof(NPCEnum.NpcID), npcIDString);
            string tmpStr = string.Empty;

            string _npcIDStr = "";

            _npcIDStr = _id.ToString();

            if (dialogContent.Contains("DIALOGROOM"))
            {
                tmpStr = FungsiJagat.GetLocalizeText("Group/" + dialogContent);
            }
            else
            {
                tmpStr = FungsiJagat.GetLocalizeText(_npcIDStr + "/" + dialogContent);
            }
            LocalizationManager.ApplyLocalizationParams(ref tmpStr, true);

            return tmpStr;
        }
    }
    #endregion 
}



[Serializable]
public class NPCDialogRandom
{
    #region DEFFINE 
    public List<NPCDialogVariant> dialogVariant;
    public int fpLevel = 1;

    public NPCDialogRandom(int fp = 1, int varNum = 3)
    {
        fpLevel = fp;
        InitDialogVariant(varNum);
    }

    /// <summary>
    /// Replaces the variant list with varNum empty variants lettered from 'A': 65 + i gives 'A',
    /// 'B' and 'C' for the default of 3.
    /// </summary>
    public void InitDialogVariant(int varNum)
    {
        dialogVariant = new List<NPCDialogVariant>();

        for (int i = 0; i < varNum; i++)
        {
            NPCDialogVariant tmpVariant = new NPCDialogVariant('A');
            tmpVariant.variant = (char)(65 + i);
            tmpVariant.dialogList = new List<DialogData>();

            dialogVariant.Add(tmpVariant);
        }
    }
    #endregion 
}

[Serializable] 
public class NPCDialogVariant
{
    #region DEFFINE 
    public char variant;
    public List<DialogData> dialogList;

    public NPCDialogVariant(char vars = 'A')
    {
        variant = vars;
        dialogList = new List<DialogData>();
    }
    #endregion 
}

[Serializable]
public class DialogRoomVariant
{
    #region DEFFINE
    public char variant;
    public List<NPCEnum.NpcID> npcIDList;
    #endregion
}

[Serializable]
public class NPCDialogGift
{
    #region DEFFINE
    public int fpLevel = 1;
    public List<DialogData> dialogList;

    public NPCDialogGift(int fp)
    {
        fpLevel = fp;
        dialogList = new List<DialogData>();
    }
    #endregion 
}

[Serializable]
public class DialogDataList
{
}
