/*
 * Builds a scene from a word list file and drives it from standard input, printing the state shown
 * once at start and again after each input line. Each non-blank file line becomes a database entry
 * and an object whose text component is keyed by that entry. A flag image, a banner group for each
 * language and a button for each language are added beside these objects, all while switched off.
 * The LanguageSystem holding the database is added last, and then every object is switched on in
 * the order it was created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
    /// <summary>
    /// Plays one small scene: a text per word list entry, a flag, a banner and a button a language,
    /// the buttons clicked by the language names read from standard input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            DictionaryDatabase database = ScriptableObject.CreateInstance<DictionaryDatabase>();
            // Each non-blank line is split on '|' into key, Hungarian word and English word, so
            // Hello|Szia|Hello maps Hello to Szia and Hello. A line with fewer than three parts
            // throws, and any parts after the third are ignored.
            database.DictionaryList = File.ReadLines(args[0]).Where(line => line.Trim().Length > 0).Select(line => line.Split('|'))
                .Select(parts => new DictionaryDatabase.DictionaryData { Key = parts[0], HunValue = parts[1], EngValue = parts[2] }).ToList();
            LanguageSystem.Languages[] languages = Enum.GetValues<LanguageSystem.Languages>();
            List<GameObject> scene = new List<GameObject>();

            List<GameObject> texts = database.DictionaryList.Select(entry => Inactive(entry.Key, scene)).ToList();
            for (int i = 0; i < texts.Count; i++)
            {
                // Even entries get a Text and odd ones a TextMeshProUGUI, so both kinds are
                // exercised: with three entries, the first and third use Text.
                if (i % 2 == 0)
                {
                    texts[i].AddComponent<Text>();
                }
                else
                {
                    texts[i].AddComponent<TextMeshProUGUI>();
                }
                texts[i].AddComponent<DictionaryTextComponent>().Key = texts[i].name;
            }

            Image flag = Inactive("flag", scene).AddComponent<Image>();
            DictionarySpriteComponent flagSprite = flag.gameObject.AddComponent<DictionarySpriteComponent>();
            flagSprite.TargetImage = flag;
            flagSprite.DictionarySprites = languages.Select(language => new DictionarySpriteComponent.DictionarySpriteData { Language = language, sprite = new Sprite { name = language + " flag" } }).ToArray();
            DictionaryObjectComponent banners = Inactive("banners", scene).AddComponent<DictionaryObjectComponent>();
            banners.DictionaryObjects = languages.Select(language => new DictionaryObjectComponent.DictionaryObjectData { Language = language, Objects = new[] { new GameObject(language + " banner") } }).ToArray();
            Dictionary<string, DictionarySetter> buttons = new Dictionary<string, DictionarySetter>();
            foreach (LanguageSystem.Languages language in languages)
            {
                DictionarySetter button = Inactive(language + " button", scene).AddComponent<DictionarySetter>();
                button.Language = language;
                // Buttons are keyed by the enum name, so an input line must match that name
                // exactly, apart from surrounding spaces.
                buttons[language.ToString()] = button;
            }
            // Created last, so every other component is switched on before the system wakes.
            Inactive("LanguageSystem", scene).AddComponent<LanguageSystem>().dictionaryDatabaseAsset = database;
            scene.ForEach(gameObject => gameObject.SetActive(true));

            // Starting from an empty line prints the state once before any input is read. The loop
            // ends when ReadLine returns null at the end of input.
            for (string line = ""; line != null; line = Console.ReadLine())
            {
                if (buttons.TryGetValue(line.Trim(), out DictionarySetter button))
                {
                    button.SetLanguage();
                }
                MonoBehaviour.RunFrame();
                // Fields are joined by " | ", and the texts and active banner names by ", ", in
                // creation order. Objects without a Text report their TextMeshProUGUI text.
                Console.WriteLine(string.Join(" | ", LanguageSystem.Instance.CurrentLanguage,
                    string.Join(", ", texts.Select(text => text.GetComponent<Text>()?.text ?? text.GetComponent<TextMeshProUGUI>().text)),
                    flag.sprite?.name,
                    string.Join(", ", banners.DictionaryObjects.SelectMany(group => group.Objects).Where(banner => banner.activeSelf).Select(banner => banner.name))));
            }
        }

        /// <summary>
        /// Switched off, so that its fields are set before its components wake.
        /// </summary>
        private static GameObject Inactive(string name, List<GameObject> scene)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.SetActive(false);
            scene.Add(gameObject);
            return gameObject;
        }
    }
}
