/*
 * Gives the application one shared controller that picks a language, loads that language's .lang
 * file through a LanguageDataManager and answers text lookups. SetLanguageFolderPath must be
 * called before SetLanguage or InitPreLanguage, because setting the language at once builds the
 * file path from the folder and loads the file. Lookups are passed to the manager, which returns
 * the translated message, or the original text when nothing matches. GetPreTranslatedText reads a
 * language file on its own and leaves the manager's tables untouched.
 */
using System;
using System.Data;

namespace LanguageController
{
    public class LanguageControllerMain
    {
        #region Private Call Objects

        #region Private Variables

        /// <summary>
        /// Created on the first access to GetInstance and then kept for the life of the process.
        /// </summary>
        private static LanguageControllerMain m_Instance;

        #endregion

        #region Private Call Methods

        /// <summary>
        /// Private, so instances come only from GetInstance. The manager starts with no tables
        /// loaded, so lookups return the original text until a language is set.
        /// </summary>
        private LanguageControllerMain()
        {
            m_LangDataManager = new LanguageDataManager();
        }

        #endregion
        #endregion

        #region Public General Procedures/Funtions

        /// <summary>
        /// Instance to get the constructure
        /// </summary>
        public static LanguageControllerMain GetInstance
        {
            get
            {
                // Lazy creation: the first call builds the controller, and every later call
                // returns that same object.
                if (m_Instance == null)
                {
                    m_Instance = new LanguageControllerMain();
                }

                return m_Instance;
            }
        }

        /// <summary>
        /// set the selected language file
        /// </summary>
        public LanguageDataManager.AvailableLanguage SetLanguage
        {
            // Write-only setter that stores the value and then loads its file. Each assignment
            // reloads, even when the same language is set again, and the result of the load is not
            // reported back.
            set
            {
                m_SelectedLanguage = value;
                LoadSelectedLanguageFile();
            }
        }

        /// <summary>
        /// retrieve the translate text from language file which matches the passed parameter
        /// </summary>
        /// <param name="strOriText"></param>
        /// <returns></returns>
        public string GetText(string strOriText)
        {
            // Uses the CConstant category, so a text is translated only if the file lists it under
            // that category's id.
            return GetText(strOriText, LanguageDataManager.AvailableCategory.CConstant);
        }

        /// <summary>
        /// retrieve the translate text from language file which matches the 
        /// std data's id and category
        /// </summary>
        /// <param name="strOriText"></param>
        /// <param name="langCategory"></param>
        /// <returns></returns>
        public string GetText(string strOriText, LanguageDataManager.AvailableCategory langCategory)
        {
            // Passes the lookup to the manager. When the text or the category is not found, the
            // caller gets the original text back.
            return m_LangDataManager.RetrieveTranslateText(strOriText, langCategory);
        }

        /// <summary>
        /// retrieve the translate text from language file which matches the passed parameter
        /// </summary>
        /// <param name="strOriTextStruc">class parameter</param>
        /// <returns></returns>
        public string GetText(LanguageTextStructure strOriTextStruc)
        {
            // Returns the stored text as it is. No lookup is made against the language table, and
            // the structure's category is ignored.
            return strOriTextStruc.GetText;
        }


        /// <summary>
        /// retrieve the pre translated text from the language path
        /// </summary>
        /// <param name="strLanguageFolderPath"></param>
        /// <param name="langID"></param>
        /// <returns></returns>
        public DataRow[] GetPreTranslatedText(string strLanguageFolderPath, string langID)
        {
            // Example: folder "Lang" with langID "FR" gives "Lang\French.lang". An unrecognised ID
            // maps to Default and so gives "Lang\English(UK).lang".
            string strSelectedLangFileLocation = strLanguageFolderPath + "\\" + ConvertSelectedLanguage(GetAvailLangStr(langID)) + ".lang";

            // A missing file gives null rather than an empty array, so callers must check for
            // null.
            if (System.IO.File.Exists(strSelectedLangFileLocation) == false)
            {
                //no file found
                return null;
            }

            DataSet dsTempPreLanguageFile = new DataSet();
            DataTable dtTempPreLanguageText = new DataTable();

            dsTempPreLanguageFile.ReadXml(strSelectedLangFileLocation);
            // The copied item table lets the rows outlive the DataSet that was read here.
            dtTempPreLanguageText = dsTempPreLanguageFile.Tables["item"].Copy();
            // Makes matching case-sensitive, so a row whose id is "available" does not match
            // "Available" in the filter below.
            dtTempPreLanguageText.CaseSensitive = true;

            // Selects rows whose id equals one of six fixed status texts. The ids are compared
            // exactly, with the table's case sensitivity.
            string strTempPreDataTableSelectStatement = "id IN ('Available','Urgent Only','Will Return Soon','In a meeting','Not At My Desk','Gone Home')";

            // Select can run up to three times here. The result is null when the table has no id
            // column or no row matches.
            if (dtTempPreLanguageText != null && dtTempPreLanguageText.Columns.Contains("id") &&
                dtTempPreLanguageText.Select(strTempPreDataTableSelectStatement) != null && dtTempPreLanguageText.Select(strTempPreDataTableSelectStatement).Length > 0)
            {
                return dtTempPreLanguageText.Select(strTempPreDataTableSelectStatement);
            }

            return null;

        }

        /// <summary>
        /// Maps a code such as "DE" to its enum value and assigns it through SetLanguage, which
        /// loads the file at once.
        /// </summary>
        public void InitPreLanguage(string languageId)
        {
            SetLanguage = GetAvailLangStr(languageId);
        }

        /// <summary>
        /// Matching is exact and case-sensitive. "EN_UK" maps to English_UK, while "en_uk", an
        /// empty string or null falls to Default. "UK" maps to Ukrainian, not English.
        /// </summary>
        public LanguageDataManager.AvailableLanguage GetAvailLangStr(string langId)
        {
            LanguageDataManager.AvailableLanguage availableLangReturn = LanguageDataManager.AvailableLanguage.Default;

            switch (langId)
            {
                case "EN_UK":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.English_UK;
                    break;
                case "EN_US":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.English_US;
                    break;
                case "ES":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Spanish;
                    break;
                case "FR":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.French;
                    break;
                case "PT":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Portuguese;
                    break;
                case "DE":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.German;
                    break;
                case "IT":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Italian;
                    break;
                case "UK":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Ukrainian;
                    break;
                case "RU":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Russian;
                    break;
                case "ZH-CHS":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Chinese;
                    break;
                case "DUT":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Dutch;
                    break;
                case "POL":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Polish;
                    break;
                case "CRO":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Croatian;
                    break;
                case "HUN":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Hungarian;
                    break;
                case "CZE":
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Czech;
                    break;
                default:
                    availableLangReturn = LanguageDataManager.AvailableLanguage.Default;
                    break;
            }

            return availableLangReturn;
        }

        /// <summary>
        /// convert enum selected language to string for reading the selected language lang file
        /// </summary>
        /// <param name="selectedLanguage"></param>
        /// <returns></returns>
        public string ConvertSelectedLanguage(LanguageDataManager.AvailableLanguage selectedLanguage)
        {
            string strSelectedLanguageLocation = null;

            // Default and English_UK share the file name "English(UK)". Every other language uses
            // its enum name, so Chinese reads "Chinese.lang", and file names must match those
            // names exactly.
            switch (selectedLanguage)
            {
                case LanguageDataManager.AvailableLanguage.English_US:
                    strSelectedLanguageLocation = "English(US)";
                    break;
                case LanguageDataManager.AvailableLanguage.Default:
                    strSelectedLanguageLocation = "English(UK)";
                    break;
                case LanguageDataManager.AvailableLanguage.English_UK:
                    strSelectedLanguageLocation = "English(UK)";
                    break;
                default:
                    strSelectedLanguageLocation = selectedLanguage.ToString();
                    break;
            }

            return strSelectedLanguageLocation;
        }

        /// <summary>
        /// add a addtional language once the file is selected
        /// can be called multiple times
        /// </summary>
        public void InitAddLanguage(string strFileLocation)
        {
            // Goes through LoadLanguage, which replaces the manager's text and category tables
            // instead of merging them. After several calls, only the last loaded file answers
            // lookups, and a missing or unreadable file clears both tables.
            m_LangDataManager.LoadAddLanguageFile(strFileLocation);
        }

        /// <summary>
        /// load the selected language lang file into the dataset
        /// </summary>
        private void LoadSelectedLanguageFile()
        {
            // Uses the static folder path. If the path was never set it is null, so the built path
            // is just "\" plus the file name. The load result is discarded.
            m_LangDataManager.LoadPreLanguageFile(m_SelectedLanguage, strLangFolderPath);
        }

        /// <summary>
        /// Each App sets its corresponding folder path
        /// </summary>
        /// <param name="langFolderPath"></param>
        public void SetLanguageFolderPath(string langFolderPath)
        {
            // Stored in a static field, so the path is shared across the whole process.
            strLangFolderPath = langFolderPath;
        }
        #endregion

        #region Private Variables

        private LanguageDataManager m_LangDataManager;
        /// <summary>
        /// Public and static, so other code can read or write it directly without going through
        /// SetLanguageFolderPath.
        /// </summary>
        public static string strLangFolderPath;
        /// <summary>
        /// Stays Default until SetLanguage is assigned. Only LoadSelectedLanguageFile reads it.
        /// </summary>
        private LanguageDataManager.AvailableLanguage m_SelectedLanguage = LanguageDataManager.AvailableLanguage.Default;

        #endregion
    }
}
