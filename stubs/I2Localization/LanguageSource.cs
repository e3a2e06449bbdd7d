// Stand-in for I2 Localization's LanguageSource (I2.Loc): the component that holds a source of languages and
// terms (mSource), which the game hands to LocalizationManager.AddSource.
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSource : MonoBehaviour
    {
        public LanguageSourceData mSource = new LanguageSourceData();
    }
}
