/*
 * Calling SetLanguage switches the language system to this component's configured Language, or
 * does nothing if no language system exists.
 */
using UnityEngine;

namespace Localization
{
    public class DictionarySetter : MonoBehaviour
    {
        public LanguageSystem.Languages Language;

        public void SetLanguage()
        {
            if (SingletonBase<LanguageSystem>.Instance != null)
            {
                SingletonBase<LanguageSystem>.Instance.SetLanguage(Language);
            }
        }
    }
}
