/*
 * Tests the localization components on objects built the way a scene builds them: switched off,
 * fields set, then switched on. Most tests wake a LanguageSystem in Hungarian with one entry,
 * Hello, which shows as Szia in Hungarian and Hello in English. Together the tests check the
 * language chosen on waking, how setters and SetLanguage save and apply a language at once, and
 * how texts, images and object groups follow it. They also check case handling in key lookup, that
 * only the first LanguageSystem is kept, and that components switched off, or switched on out of
 * order, catch up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Localization.LanguageSystem.Languages;

// The tests share SingletonBase<LanguageSystem>.Instance and the saved settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Localization.Tests
{
    public class LocalizationTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this clears the shared instance and every
        /// saved setting before each one.
        /// </summary>
        public LocalizationTests()
        {
            SingletonBase<LanguageSystem>.Instance = null;
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Adds T to a switched-off object, sets its fields and switches the object on, as a scene does.
        /// </summary>
        private static T Make<T>(Action<T> set) where T : Component, new()
        {
            GameObject gameObject = new GameObject(typeof(T).Name);
            gameObject.SetActive(false);
            T component = gameObject.AddComponent<T>();
            set(component);
            // Switching on last is when the component wakes, so whatever set assigned is already
            // in place by then.
            gameObject.SetActive(true);
            return component;
        }

        private static DictionaryDatabase Database(params string[][] entries)
        {
            DictionaryDatabase database = ScriptableObject.CreateInstance<DictionaryDatabase>();
            database.DictionaryList = entries.Select(entry => new DictionaryDatabase.DictionaryData { Key = entry[0], HunValue = entry[1], EngValue = entry[2] }).ToList();
            return database;
        }

        /// <summary>
        /// Saving Hungarian first makes the system wake in Hungarian whatever the machine's culture
        /// is.
        /// </summary>
        private static LanguageSystem WakeSystem()
        {
            PlayerPrefs.SetInt("Language", (int)Hungarian);
            return Make<LanguageSystem>(system => system.dictionaryDatabaseAsset = Database(new[] { "Hello", "Szia", "Hello" }));
        }

        /// <summary>
        /// An object showing Hello on a TextMeshProUGUI, and on a Text too where withText is set.
        /// </summary>
        private static GameObject TextObject(bool withText = true)
        {
            return Make<DictionaryTextComponent>(component =>
            {
                if (withText)
                {
                    component.gameObject.AddComponent<Text>();
                }
                component.gameObject.AddComponent<TextMeshProUGUI>();
                component.Key = "Hello";
            }).gameObject;
        }

        private static Image Flag(Sprite old, params (LanguageSystem.Languages Language, Sprite Sprite)[] listed)
        {
            return Make<DictionarySpriteComponent>(flag =>
            {
                flag.TargetImage = flag.gameObject.AddComponent<Image>();
                flag.TargetImage.sprite = old;
                flag.DictionarySprites = listed.Select(entry => new DictionarySpriteComponent.DictionarySpriteData { Language = entry.Language, sprite = entry.Sprite }).ToArray();
            }).TargetImage;
        }

        /// <summary>
        /// One group of one object for Hungarian, then one for English.
        /// </summary>
        private static DictionaryObjectComponent Groups()
        {
            return Make<DictionaryObjectComponent>(groups => groups.DictionaryObjects = new[] { Hungarian, English }
                .Select(language => new DictionaryObjectComponent.DictionaryObjectData { Language = language, Objects = new[] { new GameObject(language.ToString()) } }).ToArray());
        }

        /// <summary>
        /// In the rows, a saved English (2) wins over a Hungarian culture. With nothing saved (0),
        /// en-US gives English and hu-HU gives Hungarian (1). In every row the choice is saved and
        /// announced once.
        /// </summary>
        [Theory]
        [InlineData(2, "hu-HU", 2)]
        [InlineData(0, "en-US", 2)]
        [InlineData(0, "hu-HU", 1)]
        public void LanguageSystemWakesInTheSavedLanguageElseBySystemLanguageAndSavesAndAnnouncesIt(int saved, string systemCulture, int expected)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(systemCulture);
            if (saved != 0)
            {
                PlayerPrefs.SetInt("Language", saved);
            }
            int announced = 0;
            // The callback is set while the object is switched off, so the announcement made on
            // waking is counted.
            LanguageSystem system = Make<LanguageSystem>(component => component.OnLanguageChanged = () => announced++);
            Assert.Equal((LanguageSystem.Languages)expected, system.CurrentLanguage);
            Assert.Equal(expected, PlayerPrefs.GetInt("Language"));
            Assert.Equal(1, announced);
        }

        [Fact]
        public void SetterClickSavesTheLanguageAndRefreshesEnabledComponentsAtOnce()
        {
            LanguageSystem system = WakeSystem();
            Text text = TextObject().GetComponent<Text>();
            MonoBehaviour.RunFrame();

            // No frame runs between the click and the check, so the shown text must change at
            // once.
            Make<DictionarySetter>(setter => setter.Language = English).SetLanguage();
            Assert.Equal(2, PlayerPrefs.GetInt("Language"));
            Assert.Equal("Hello", text.text);

            // The int overload takes the enum's number, and 1 is Hungarian.
            system.SetLanguage(1);
            Assert.Equal(1, PlayerPrefs.GetInt("Language"));
            Assert.Equal("Szia", text.text);
        }

        [Fact]
        public void SetterWithoutLanguageSystemDoesNothing()
        {
            // The constructor left no LanguageSystem, so the click saves nothing.
            Make<DictionarySetter>(setter => setter.Language = English).SetLanguage();
            Assert.False(PlayerPrefs.HasKey("Language"));
        }

        [Fact]
        public void TextAndTextMeshProShowTheWordForTheExactKey()
        {
            LanguageSystem system = WakeSystem();
            GameObject gameObject = TextObject();
            MonoBehaviour.RunFrame();
            Assert.Equal("Szia", gameObject.GetComponent<Text>().text);
            Assert.Equal("Szia", gameObject.GetComponent<TextMeshProUGUI>().text);
            // The system's own lookup throws for a key that differs only in case, unlike the
            // database getters tested below.
            Assert.Throws<KeyNotFoundException>(() => system.GetValueByKey("hello"));
        }

        [Fact]
        public void ImageShowsTheFirstSpriteListedAndKeepsItsOwnWhereNoneIs()
        {
            LanguageSystem system = WakeSystem();
            Sprite old = new Sprite();
            Sprite english = new Sprite();
            // Two English sprites are listed and the first must win. With no Hungarian sprite
            // listed, the image keeps old.
            Image image = Flag(old, (English, english), (English, new Sprite()));
            MonoBehaviour.RunFrame();
            Assert.Same(old, image.sprite);
            system.SetLanguage(English);
            Assert.Same(english, image.sprite);
        }

        [Fact]
        public void OnlyTheCurrentLanguagesObjectsAreShown()
        {
            LanguageSystem system = WakeSystem();
            // Group 0 is Hungarian and group 1 is English, as Groups builds them.
            DictionaryObjectComponent.DictionaryObjectData[] groups = Groups().DictionaryObjects;
            MonoBehaviour.RunFrame();
            Assert.True(groups[0].Objects[0].activeSelf);
            Assert.False(groups[1].Objects[0].activeSelf);
            system.SetLanguage(English);
            Assert.False(groups[0].Objects[0].activeSelf);
            Assert.True(groups[1].Objects[0].activeSelf);
        }

        [Fact]
        public void DatabaseFindsKeysRegardlessOfCaseAndTheFirstMatchWins()
        {
            // hELLO and HELLO both match both entries, and the answers come from the first: Szia
            // rather than Helló, and Hello rather than Hi.
            DictionaryDatabase database = Database(new[] { "Hello", "Szia", "Hello" }, new[] { "HELLO", "Helló", "Hi" });
            Assert.Equal("Szia", database.GetHunValue("hELLO"));
            Assert.Equal("Hello", database.GetEngValue("HELLO"));
        }

        [Fact]
        public void SecondLanguageSystemIsDestroyedAndTheFirstStays()
        {
            LanguageSystem first = WakeSystem();
            // WakeSystem saves Hungarian again and builds a second system. The singleton must stay
            // the first, and the second's object ends switched off.
            LanguageSystem second = WakeSystem();
            Assert.Same(first, SingletonBase<LanguageSystem>.Instance);
            Assert.True(first.gameObject.activeSelf);
            Assert.False(second.gameObject.activeSelf);
        }

        [Fact]
        public void TextSwitchedOnBeforeTheLanguageSystemWakesSubscribesOnceItDoes()
        {
            // The text is switched on while no LanguageSystem exists, so it must pick up the
            // system once it wakes for the English change to reach it.
            Text text = TextObject().GetComponent<Text>();
            LanguageSystem system = WakeSystem();
            MonoBehaviour.RunFrame();
            system.SetLanguage(English);
            Assert.Equal("Hello", text.text);
        }

        [Fact]
        public void SwitchedOffComponentsAreNotRefreshedAndCatchUpWhenSwitchedOn()
        {
            LanguageSystem system = WakeSystem();
            Sprite hungarian = new Sprite();
            Sprite english = new Sprite();
            Text text = TextObject().GetComponent<Text>();
            // A TextMeshProUGUI-only object covers the case with no Text component.
            TextMeshProUGUI textMeshOnly = TextObject(false).GetComponent<TextMeshProUGUI>();
            Image image = Flag(null, (Hungarian, hungarian), (English, english));
            DictionaryObjectComponent groups = Groups();
            GameObject[] switchedOff = { text.gameObject, textMeshOnly.gameObject, image.gameObject, groups.gameObject };
            MonoBehaviour.RunFrame();
            // Each object is switched off after a frame, so each starts from the Hungarian state.
            Array.ForEach(switchedOff, gameObject => gameObject.SetActive(false));
            system.SetLanguage(English);
            // Switched-off components keep the Hungarian state through the change.
            Assert.Equal("Szia", text.text);
            Assert.Equal("Szia", textMeshOnly.text);
            Assert.Same(hungarian, image.sprite);
            Assert.True(groups.DictionaryObjects[0].Objects[0].activeSelf);

            // Switching the objects back on, with no frame run, must bring each one up to English
            // at once.
            Array.ForEach(switchedOff, gameObject => gameObject.SetActive(true));
            Assert.Equal("Hello", text.text);
            Assert.Equal("Hello", textMeshOnly.text);
            Assert.Same(english, image.sprite);
            Assert.False(groups.DictionaryObjects[0].Objects[0].activeSelf);
        }
    }
}
