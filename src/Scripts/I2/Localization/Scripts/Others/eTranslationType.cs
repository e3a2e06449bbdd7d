using UnityEngine;
using System;

namespace I2.Loc
{
    /// <summary>
    /// Backed by byte, so every value must stay within 0 to 255.
    /// </summary>
    public enum TranslationFlag : byte
    {
        Normal			              = 1,  // If found in any language, return this translation
        AutoTranslated		          = 2,  // Don't return if content is in App, unless the App language is the same as the current language
    }
    //--[ Enums ]-------------------------------------------------------------------

    // NOTE: It must be a power of 2 (1,2,4,8, etc) 
    public enum eLanguageDataFlags
    {
        /// <summary>
        /// Each flag is one bit, so combine with | and test with &amp;. Without [Flags], ToString
        /// prints a number for combined values. 0 means no flag is set.
        /// </summary>
        DISABLED        = 0x01,     // Don't load this language 
        KEEP_LOADED     = 0x02,     // Forbids the memory of the language to be released (No performance penalties when keeping it loaded)
        NOT_LOADED      = 0x04,     // This flag is set on a Language when it is serialized, But it is not in memory
                                    // NOTE: If it is not in Memory. It doesn't need to be serialized when creating the bundle.
    }

    /// <summary>
    /// None is 0 and the default.
    /// </summary>
    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms,
    }

    public interface ILanguageSource
    {
        LanguageSourceData SourceData {  get; set; }
    }

    public interface ILocalizationParamsManager
    {
        string GetParameterValue( string Param );
    }
}
