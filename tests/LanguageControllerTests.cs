/*
 * Exercises translation lookup through the LanguageControllerMain singleton: each test points it
 * at a language folder or file, initialises a language, then checks GetText results per category.
 * Because every test instance takes the same singleton, settings made in one test carry into the
 * next, so each test that calls GetText sets its folder or file and language first.
 * GetPreTranslatedText and LoadLanguage are checked directly against files, including a folder
 * that does not exist.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using LanguageController;
using Xunit;

namespace Tests
{
    public class LanguageControllerTests
    {
        private static readonly string LangFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
        private readonly LanguageControllerMain m_Lang = LanguageControllerMain.GetInstance;

        /// <summary>
        /// Looks text up under CConstant unless another category is given, which is the category
        /// most asserts here use.
        /// </summary>
        private string Text(string text, LanguageDataManager.AvailableCategory category = LanguageDataManager.AvailableCategory.CConstant)
        {
            return m_Lang.GetText(text, category);
        }

        [Fact]
        public void PreLanguageTranslatesByCategory()
        {
            m_Lang.SetLanguageFolderPath(LangFolder);
            m_Lang.InitPreLanguage("FR");

            Assert.Equal("Appeler", m_Lang.GetText(LanguageConstantString.CallControl_MakeCall));
            Assert.Equal("D'accord", Text(LanguageConstantString.Button_OK));
            // The same text under CMainForm stays English, since a translation applies only in its
            // own category; text found nowhere, as in the next assert, comes back unchanged.
            Assert.Equal("Make Call", Text("Make Call", LanguageDataManager.AvailableCategory.CMainForm));
            Assert.Equal("Not in the file", Text("Not in the file"));

            // Switching to English_UK after French makes lookups return the English text again.
            m_Lang.SetLanguage = LanguageDataManager.AvailableLanguage.English_UK;
            Assert.Equal("Make Call", Text("Make Call"));
        }

        [Fact]
        public void UnknownIdFallsBackToEnglishUK()
        {
            m_Lang.SetLanguageFolderPath(LangFolder);
            m_Lang.InitPreLanguage("FR");
            // An id with no language behind it makes lookups return English, and its six
            // pre-translated rows carry each id as its own message.
            m_Lang.InitPreLanguage("XX");

            Assert.Equal("Make Call", Text("Make Call"));
            DataRow[] rows = m_Lang.GetPreTranslatedText(LangFolder, "XX");
            Assert.Equal(6, rows.Length);
            Assert.All(rows, r => Assert.Equal(r["id"], r["message"]));
        }

        [Fact]
        public void MissingFileLeavesTextsUnchanged()
        {
            string folder = Path.Combine(LangFolder, "missing");
            m_Lang.SetLanguageFolderPath(folder);
            m_Lang.InitPreLanguage("FR");

            Assert.Equal("Make Call", Text("Make Call"));
            // With no file in the folder, GetPreTranslatedText returns null rather than an empty
            // array, and LoadLanguage reports false.
            Assert.Null(m_Lang.GetPreTranslatedText(folder, "FR"));
            Assert.False(new LanguageDataManager().LoadLanguage(Path.Combine(folder, "French.lang")));
        }

        [Fact]
        public void AddLanguageFileKeepsQuotesAndLineBreaks()
        {
            // A unique temp name keeps runs apart, and the finally block removes the file even
            // when an assert fails.
            string file = Path.Combine(Path.GetTempPath(), "add-" + Guid.NewGuid() + ".lang");
            // The stored texts hold backslash escapes, and the asserts expect \" to read back as a
            // quote and \n as a line break; category_Id 4 ties the item to CMessageBox.
            File.WriteAllText(file,
                "<language><category><id>CMessageBox</id><category_Id>4</category_Id></category>" +
                "<item><id>Don't \\\"stop\\\"\\nnow</id><message>N'arrête \\\"pas\\\"\\nmaintenant</message><category_Id>4</category_Id></item></language>");
            try
            {
                m_Lang.InitAddLanguage(file);

                Assert.Equal("N'arrête \"pas\"\nmaintenant", Text("Don't \"stop\"\nnow", LanguageDataManager.AvailableCategory.CMessageBox));
                Assert.Equal("Won't \"go\"\nback", Text("Won't \"go\"\nback", LanguageDataManager.AvailableCategory.CMessageBox));
                // The same text under the default CConstant category is not translated, because
                // the item belongs to CMessageBox only.
                Assert.Equal("Don't \"stop\"\nnow", Text("Don't \"stop\"\nnow"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PreTranslatedPresenceTexts()
        {
            DataRow[] rows = m_Lang.GetPreTranslatedText(LangFolder, "FR");

            // Ordinal sorting keeps the order of the accented strings independent of the current
            // culture.
            Assert.Equal(new[] { "Absent du bureau", "De retour bientôt", "Disponible", "En réunion", "Rentré chez moi", "Urgent uniquement" },
                rows.Select(r => (string)r["message"]).OrderBy(s => s, StringComparer.Ordinal));
        }
    }
}
