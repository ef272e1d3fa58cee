/*
 * Base for localized UI pieces: on enable it waits in a coroutine until the LanguageSystem
 * singleton exists, then subscribes UpdateText to its language-change event. It unsubscribes on
 * disable, and subclasses add their own enable and disable work through the two virtual methods.
 */
using System.Collections;
using UnityEngine;

namespace Localization
{
    public abstract class DictionaryComponent : MonoBehaviour
    {
        protected abstract void UpdateText();

        private void OnEnable()
        {
            StartCoroutine(OnEnableCoroutine());
            OnEnableVirtual();
        }

        private IEnumerator OnEnableCoroutine()
        {
            yield return new WaitWhile(() => SingletonBase<LanguageSystem>.Instance == null);
            SingletonBase<LanguageSystem>.Instance.OnLanguageChanged += UpdateText;
        }

        private void OnDisable()
        {
            // Unity's null check also treats a destroyed singleton as null.
            if (SingletonBase<LanguageSystem>.Instance != null)
            {
                SingletonBase<LanguageSystem>.Instance.OnLanguageChanged -= UpdateText;
            }
            OnDisableVirtual();
        }
        protected virtual void OnEnableVirtual() { }

        protected virtual void OnDisableVirtual() { }
    }
}
