/*
 * Reads a language ID and any number of texts from the command line, then drives the
 * LanguageControllerMain singleton against the "Language" folder beside the executable. It sets
 * the folder, initializes the language and prints the converted language name before any lookup.
 * Each text is then printed with its translation, followed by the id/message rows of the presence
 * texts.
 */
using System;
using System.Data;
using System.IO;
using LanguageController;

namespace LanguageExample
{
    /// <summary>
    /// ./build.sh example Language languageId text...
    /// selects the language from the shipped language folder and prints each text with its translation
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: LanguageExample languageId text...");
                return 2;
            }

            string strLangFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
            LanguageControllerMain langController = LanguageControllerMain.GetInstance;

            langController.SetLanguageFolderPath(strLangFolderPath);
            langController.InitPreLanguage(args[0]);
            Console.WriteLine("language: " + langController.ConvertSelectedLanguage(langController.GetAvailLangStr(args[0])));

            // Index 0 is the language ID, so translation starts at 1. Each text is looked up in
            // the CConstant category only.
            for (int i = 1; i < args.Length; i++)
            {
                Console.WriteLine(args[i] + " => " + langController.GetText(args[i], LanguageDataManager.AvailableCategory.CConstant));
            }

            DataRow[] presenceRows = langController.GetPreTranslatedText(strLangFolderPath, args[0]);
            Console.WriteLine("presence texts:");
            // The null check skips the listing when GetPreTranslatedText gives no rows, and prints
            // only the header.
            if (presenceRows != null)
            {
                foreach (DataRow row in presenceRows)
                {
                    Console.WriteLine("  " + row["id"] + " => " + row["message"]);
                }
            }

            return 0;
        }
    }
}
