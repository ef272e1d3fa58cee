/*
 * Fills a legacy Text and/or a TextMeshProUGUI on the same object with the translation of Key for
 * the current language. It refreshes on Start, on re-enable and on each language change.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Localization
{
    public class DictionaryTextComponent : DictionaryComponent
    {
        public string Key;

        private Text myText;
        private TextMeshProUGUI myTextMesh;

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

        /// <summary>
        /// Awake runs before OnEnable and Start, so both cached components are set before the first
        /// UpdateText.
        /// </summary>
        private void Awake()
        {
            myText = GetComponent<Text>();
            myTextMesh = GetComponent<TextMeshProUGUI>();
        }

        protected override void UpdateText()
        {
            if (myText)
            {
                myText.text = SingletonBase<LanguageSystem>.Instance.GetValueByKey(Key);
            }

            if (myTextMesh)
            {
                myTextMesh.text = SingletonBase<LanguageSystem>.Instance.GetValueByKey(Key);
            }
        }
    }
}
