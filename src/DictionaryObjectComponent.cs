/*
 * Shows the object groups tagged with the current language and hides all the others. It refreshes
 * on Start, on re-enable once the language system exists, and on each language change through the
 * base-class subscription.
 */
using UnityEngine;

namespace Localization
{
    public class DictionaryObjectComponent : DictionaryComponent
    {
        public DictionaryObjectData[] DictionaryObjects;

        private void Start()
        {
            UpdateText();
        }

        protected override void OnEnableVirtual()
        {
            if (SingletonBase<LanguageSystem>.Instance != null)
            {
                UpdateText();
            }
        }

        protected override void UpdateText()
        {
            for (int i = 0; i < DictionaryObjects.Length; i++)
            {
                DictionaryObjects[i].SetActivity(SingletonBase<LanguageSystem>.Instance.CurrentLanguage);
            }

        }
        [System.Serializable]
        public class DictionaryObjectData
        {
            public LanguageSystem.Languages Language;
            public GameObject[] Objects;

            public void SetActivity(LanguageSystem.Languages currentLanguage)
            {
                for (int i = 0; i < Objects.Length; i++)
                {
                    // An object listed under several entries ends up in the state set by the last
                    // such entry in the array.
                    Objects[i].SetActive(currentLanguage.Equals(Language));
                }
            }
        }
    }

}
