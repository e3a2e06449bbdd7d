// Stand-in for I2 Localization's LocalizationManager (I2.Loc): the current language and the terms of the
// sources added. A term reads as its translation in the current language; a term that no source knows, or
// that has no translation in that language, reads as itself. Changing the language raises OnLocalizeEvent.
// Parameters "{[NAME]}" in a translation are filled from the getters in ParamManagers. As in I2, the global
// source "I2Languages" (a LanguageSourceAsset under Resources, here data/I2Languages.json) is added first.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static readonly List<LanguageSourceData> sources = new List<LanguageSourceData>();
        static string currentLanguage = "";
        static string currentLanguageCode = "";
        static readonly Regex paramPattern = new Regex(@"\{\[(.*?)\]\}");

        /// <summary>The getters that give a parameter's value by its name (null when they don't know it).</summary>
        public static readonly List<Func<string, string>> ParamManagers = new List<Func<string, string>>();

        public static event Action OnLocalizeEvent;

        static LocalizationManager() { UnityEngine.Host.Resetting += Reset; }

        /// <summary>A new run of the game starts with no sources, no language, no listeners and no parameter getters.</summary>
        static void Reset()
        {
            sources.Clear();
            globalSourcesLoaded = false;
            currentLanguage = currentLanguageCode = "";
            OnLocalizeEvent = null;
            ParamManagers.Clear();
        }

        static bool globalSourcesLoaded;
        static void LoadGlobalSources()
        {
            if (globalSourcesLoaded) return;
            globalSourcesLoaded = true;
            var asset = UnityEngine.Resources.Load<LanguageSourceAsset>("I2Languages");
            if (asset != null) AddSource(asset.mSource);
        }

        public static string CurrentLanguage
        {
            get { LoadGlobalSources(); return currentLanguage; }
            set => SetLanguage(value, null);
        }

        public static string CurrentLanguageCode
        {
            get { LoadGlobalSources(); return currentLanguageCode; }
            set => SetLanguage(null, value);
        }

        static void SetLanguage(string name, string code)
        {
            LoadGlobalSources();
            string newName = name ?? code, newCode = code ?? name;
            foreach (var source in sources)
            {
                int i = source.GetLanguageIndex(name, code);
                if (i < 0) continue;
                newName = source.mLanguages[i].Name;
                newCode = source.mLanguages[i].Code;
                break;
            }
            if (newName == currentLanguage && newCode == currentLanguageCode) return;
            currentLanguage = newName ?? "";
            currentLanguageCode = newCode ?? "";
            OnLocalizeEvent?.Invoke();
        }

        /// <summary>Adds a source of terms; the first language of the first source becomes the current one if none is set.</summary>
        public static void AddSource(LanguageSourceData source)
        {
            LoadGlobalSources();
            if (source == null || sources.Contains(source)) return;
            sources.Add(source);
            if (currentLanguage == "" && currentLanguageCode == "" && source.mLanguages.Count > 0 && source.mLanguages[0] != null)
            {
                currentLanguage = source.mLanguages[0].Name ?? "";
                currentLanguageCode = source.mLanguages[0].Code ?? "";
            }
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            Translation = null;
            LoadGlobalSources();
            if (string.IsNullOrEmpty(Term)) return false;
            foreach (var source in sources)
            {
                var data = source.GetTermData(Term);
                if (data == null) continue;
                int i = source.GetLanguageIndex(currentLanguage, currentLanguageCode);
                if (i < 0 || data.Languages == null || i >= data.Languages.Length || string.IsNullOrEmpty(data.Languages[i])) continue;
                Translation = data.Languages[i];
                return true;
            }
            return false;
        }

        public static string GetTranslation(string Term)
        {
            return TryGetTranslation(Term, out var translation) ? translation : Term;
        }

        /// <summary>The terms of the given category (the part of a term before its last '/'), or all terms when none is given.</summary>
        public static List<string> GetTermsList(string Category = null)
        {
            LoadGlobalSources();
            var terms = new List<string>();
            var seen = new HashSet<string>();
            foreach (var source in sources)
                foreach (var data in source.mTerms)
                {
                    if (data?.Term == null) continue;
                    if (!string.IsNullOrEmpty(Category))
                    {
                        int slash = data.Term.LastIndexOf('/');
                        if ((slash < 0 ? "" : data.Term.Substring(0, slash)) != Category) continue;
                    }
                    if (seen.Add(data.Term)) terms.Add(data.Term);
                }
            return terms;
        }

        public static List<string> GetAllLanguagesCode()
        {
            LoadGlobalSources();
            var codes = new List<string>();
            foreach (var source in sources)
                foreach (var lang in source.mLanguages)
                    if (lang != null && !string.IsNullOrEmpty(lang.Code) && !codes.Contains(lang.Code)) codes.Add(lang.Code);
            return codes;
        }

        /// <summary>The name of the language that has the code, or null when no source has it.</summary>
        public static string GetLanguageFromCode(string Code)
        {
            LoadGlobalSources();
            foreach (var source in sources)
            {
                int i = source.GetLanguageIndex(null, Code);
                if (i >= 0) return source.mLanguages[i].Name;
            }
            return null;
        }

        /// <summary>Replaces each "{[NAME]}" with the value that a getter of ParamManagers gives for NAME; with
        /// allowLocalizedParameters, a value that is a term is replaced by its translation. Unknown parameters stay.</summary>
        public static void ApplyLocalizationParams(ref string translation, bool allowLocalizedParameters)
        {
            if (string.IsNullOrEmpty(translation)) return;
            translation = paramPattern.Replace(translation, match =>
            {
                string name = match.Groups[1].Value;
                foreach (var getter in ParamManagers)
                {
                    string value = getter?.Invoke(name);
                    if (value == null) continue;
                    if (allowLocalizedParameters && TryGetTranslation(value, out var localized)) value = localized;
                    return value;
                }
                return match.Value;
            });
        }
    }
}
