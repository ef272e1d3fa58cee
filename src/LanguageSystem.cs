/*
 * Singleton holding the current language and the lookup tables built from the dictionary asset. On
 * Awake it restores the saved language from PlayerPrefs; with nothing saved, it picks Hungarian
 * when the system language is Hungarian and English otherwise. SetLanguage saves the choice and
 * fires OnLanguageChanged so subscribed components refresh. GetValueByKey builds the per-language
 * tables on first use and reads the key from the current language's table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Localization {
    public class LanguageSystem : SingletonBase<LanguageSystem>
    {
        [HideInInspector]
        public OnLanguageChangedDelegate OnLanguageChanged;
        public delegate void OnLanguageChangedDelegate();

        public string languageSavingKey = "Language";

        public DictionaryDatabase dictionaryDatabaseAsset;

        public enum Languages
        {
            Hungarian = 1,
            English = 2
        }
        /// <summary>
        /// Maps each language to its key-to-text table; SetUpDictionary fills it once.
        /// </summary>
        Dictionary<Languages, Dictionary<string, string>> dictionaryContainer = new Dictionary<Languages, Dictionary<string, string>>();

        private Languages currentLanguage;
        public Languages CurrentLanguage { get { return currentLanguage; } }

        bool dictionaryReady = false;

        protected override void OnAwake()
        {
            if (PlayerPrefs.HasKey(languageSavingKey))
            {
                // The stored int is cast without a check, so any value other than 1 or 2 gives a
                // language with no table, and GetValueByKey then throws.
                currentLanguage = (Languages)PlayerPrefs.GetInt(languageSavingKey);
            }
            else
            {
                if(Application.systemLanguage == SystemLanguage.Hungarian)
                {
                    currentLanguage = Languages.Hungarian;
                    PlayerPrefs.SetInt(languageSavingKey, (int)currentLanguage);
                }
                else
                {
                    currentLanguage = Languages.English;
                    PlayerPrefs.SetInt(languageSavingKey, (int)currentLanguage);
                }
            }
            // Also saves the choice again and raises OnLanguageChanged for any subscribers already
            // attached.
            SetLanguage(currentLanguage);
        }

        public void SetLanguage(Languages language)
        {
            SetLanguage((int)language);
        }

        public void SetLanguage(int languageIndex)
        {
            currentLanguage = (Languages)languageIndex;
            PlayerPrefs.SetInt(languageSavingKey, languageIndex);
            if (OnLanguageChanged != null)
            {
                OnLanguageChanged();
            }
        }

        public string GetValueByKey(string key)
        {
            if (!dictionaryReady)
            {
                SetUpDictionary();
                dictionaryReady = true;
            }

            // Throws KeyNotFoundException for a missing key. The lookup is case-sensitive, unlike
            // the getters in DictionaryDatabase.
            return dictionaryContainer[currentLanguage][key];
        }

        void SetUpDictionary()
        {
            Dictionary<string, string> HuDictionary = new Dictionary<string, string>();
            Dictionary<string, string> EngDictionary = new Dictionary<string, string>();

            for (int i = 0; i < dictionaryDatabaseAsset.DictionaryList.Count; i++)
            {
                // A key that appears twice in the asset makes Add throw here.
                HuDictionary.Add(dictionaryDatabaseAsset.DictionaryList[i].Key, dictionaryDatabaseAsset.DictionaryList[i].HunValue);
                EngDictionary.Add(dictionaryDatabaseAsset.DictionaryList[i].Key, dictionaryDatabaseAsset.DictionaryList[i].EngValue);
            }

            dictionaryContainer.Add(Languages.Hungarian, HuDictionary);
            dictionaryContainer.Add(Languages.English, EngDictionary);
        }
    }
}
