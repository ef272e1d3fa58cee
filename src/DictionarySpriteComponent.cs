/*
 * Puts the sprite for the current language into TargetImage. It refreshes on Start, on re-enable
 * once the language system exists, and on each language change through the base-class
 * subscription.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
    public class DictionarySpriteComponent : DictionaryComponent
    {
        public Image TargetImage;

        public DictionarySpriteData[] DictionarySprites;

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
            // Stops at the first entry for the current language, so later entries for the same
            // language are ignored. With no matching entry the image keeps its previous sprite.
            for (int i = 0; i < DictionarySprites.Length; i++)
            {
                if (DictionarySprites[i].SetSprite(SingletonBase<LanguageSystem>.Instance.CurrentLanguage, TargetImage))
                {
                    break;
                }
            }

        }
        [System.Serializable]
        public class DictionarySpriteData
        {
            public LanguageSystem.Languages Language;
            public Sprite sprite;

            public bool SetSprite(LanguageSystem.Languages currentLanguage, Image imageTarget)
            {
                if (Language.Equals(currentLanguage))
                {
                    imageTarget.sprite = sprite;
                    return true;
                }
                return false;
            }
        }
    }
}
