/*
 * Keeps the first instance of each T as the static Instance, optionally surviving scene loads. Any
 * later copy destroys its GameObject during Awake, so only the first instance runs OnAwake.
 */
using UnityEngine;

namespace Localization {
    public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
    {
        public bool dontDestroyOnLoad = true;
        public static T Instance;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this as T;
                if (dontDestroyOnLoad)
                {
                    DontDestroyOnLoad(gameObject);
                }
            }
            else
            {
                Destroy(gameObject);
                return;
            }

            OnAwake();
        }

        protected virtual void OnAwake() { }
    }
}
