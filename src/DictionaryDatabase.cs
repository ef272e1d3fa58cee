/*
 * Asset holding an editable list of keyed Hungarian and English strings. Both getters return the
 * value of the first entry whose key matches ignoring case, or null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Localization
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Dictionary Database")]
    public class DictionaryDatabase : ScriptableObject
    {
        public List<DictionaryData> DictionaryList;

        public string GetHunValue(string Key)
        {
            // A null key, whether in the argument or in any entry scanned, throws at ToLower.
            return DictionaryList.Where(x => x.Key.ToLower().Equals(Key.ToLower())).FirstOrDefault()?.HunValue;
        }

        public string GetEngValue(string Key)
        {
            return DictionaryList.Where(x => x.Key.ToLower().Equals(Key.ToLower())).FirstOrDefault()?.EngValue;
        }

        [System.Serializable]
        public class DictionaryData
        {
            public string Key;
            [TextArea(0, 10000)]
            public string HunValue;
            [TextArea(0, 10000)]
            public string EngValue;
        }
    }
}
