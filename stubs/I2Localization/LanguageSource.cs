// Stand-in for I2 Localization's LanguageSource (I2.Loc): the component that holds a source of languages and
// terms (mSource), which the game hands to LocalizationManager.AddSource; and the asset that holds a global
// source (I2Languages).
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSource : MonoBehaviour
    {
        public LanguageSourceData mSource = new LanguageSourceData();
    }
}

namespace I2.Loc
{
    public class LanguageSourceAsset : ScriptableObject
    {
        public LanguageSourceData mSource = new LanguageSourceData();
    }
}
