/*
 * Speech bubble layout values: box position, screen-edge offsets, padding, minimum sizes and a
 * per-line character limit that can be overridden for each language.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Bubble Text Setting",menuName = "Chemist/Settings/Bubble Text Setting")]
public class BubbleTextSetting : ScriptableObject
{
   public float DIALOG_BOX_LEFT_POS_X = -135;

   /// <summary>
   /// Normalized screen fractions from 0 to 1. The defaults mark 20% from the left edge and 80%
   /// across.
   /// </summary>
   public float LEFT_SCREEN_NORMALIZE_OFFSET = 0.2f;
   public float RIGHT_SCREEN_NORMALIZE_OFFSET = 0.8f;

   public int DIALOG_CHAR_LIMIT = 30;

   public float DIALOG_BOX_PADDING = 20;

   public float DIALOG_BOX_OFFSET = 22.5f;

   public float DIALOG_BOX_MIN_WIDTH = 40;

   public float DIALOG_BOX_DEFAULT_HEIGHT = 30;


    public List<BubbleTextLanguageSetting> LANGUAGE_CUSTOM_SETTING;
    /// <summary>
    /// Starts from DIALOG_CHAR_LIMIT and takes the maxCharacter of the first
    /// LANGUAGE_CUSTOM_SETTING entry whose code equals the current I2 Localization language. If
    /// nothing matches, the default applies, e.g. 30.
    /// </summary>
    public int GET_DIALOG_CHAR_LIMIT_BY_LANGUAGE
    {
        get
        {
            int _returnValue = this.DIALOG_CHAR_LIMIT;

            for (int i = 0; i < LANGUAGE_CUSTOM_SETTING.Count; i++)
            {
                if(LANGUAGE_CUSTOM_SETTING[i].languageCode == LocalizationManager.CurrentLanguageCode)
                {
                    _returnValue = LANGUAGE_CUSTOM_SETTING[i].maxCharacter;
                    break;
                }
            }

            return _returnValue;
        }
    }


}
