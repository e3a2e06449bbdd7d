// Stand-in for I2 Localization's language data (I2.Loc.LanguageSourceData, LanguageData, TermData): the
// languages of a source and its terms, each term with one translation a language (in the order of the
// languages). Plain serializable fields, so that JsonUtility can fill a source from data.
using System;
using System.Collections.Generic;

namespace I2.Loc
{
    [Serializable]
    public class LanguageData
    {
        public string Name;
        public string Code;
    }

    [Serializable]
    public class TermData
    {
        public string Term;
        public string[] Languages = new string[0];
    }

    [Serializable]
    public class LanguageSourceData
    {
        public List<LanguageData> mLanguages = new List<LanguageData>();
        public List<TermData> mTerms = new List<TermData>();

        Dictionary<string, TermData> index;
        int indexedCount = -1;

        internal int GetLanguageIndex(string name, string code)
        {
            for (int i = 0; i < mLanguages.Count; i++)
            {
                var lang = mLanguages[i];
                if (lang == null) continue;
                if (!string.IsNullOrEmpty(code) && lang.Code == code) return i;
                if (!string.IsNullOrEmpty(name) && lang.Name == name) return i;
            }
            return -1;
        }

        internal TermData GetTermData(string term)
        {
            if (term == null) return null;
            if (index == null || indexedCount != mTerms.Count)
            {
                index = new Dictionary<string, TermData>();
                foreach (var t in mTerms)
                    if (t != null && t.Term != null) index[t.Term] = t;
                indexedCount = mTerms.Count;
            }
            return index.TryGetValue(term, out var data) ? data : null;
        }
    }
}
