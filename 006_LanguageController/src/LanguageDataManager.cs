/*
 * Keeps the text and category tables of one language file in memory and translates strings against
 * them. LoadLanguage reads the XML file into a temporary DataSet, copies its item and category
 * tables and then disposes the DataSet, so each load replaces what an earlier load left.
 * RetrieveTranslateText first turns the enum category into the category_Id held in the category
 * table. It then filters the item table by both id and that category_Id. When no file is loaded or
 * nothing matches, the caller gets its own text back.
 */
using System;
using System.IO;
using System.Data;

namespace LanguageController
{
    /// <summary>
    /// LanguageDataManager handle all storages of language strings in data table handling and
    /// cross checking against the translated data
    /// </summary>
    public class LanguageDataManager
    {
        #region General Usage Constants

        private const string strConLanguageFileExtension = ".lang";
        private const string strConLanguageTextTableName = "item";
        private const string strConID = "id";
        private const string strConText = "message";
        private const string strConLanguageCategory = "category";
        private const string strConCategoryId = "category_Id";

        /// <summary>
        /// Holds the parsed XML only while a load is running. LoadLanguage disposes it and sets it
        /// to null at the end.
        /// </summary>
        private DataSet m_dsLanguageFile;
        private DataTable m_dtLanguageText;
        private DataTable m_dtLanguageCategory;
        /// <summary>
        /// One filter string that both lookup methods overwrite, so any statement must be built
        /// after every call that reuses this field.
        /// </summary>
        private string m_strDataTableSelectStatement;
        #endregion

        #region Public available Languages and Category

        /// <summary>
        /// Available languages
        /// </summary>
        public enum AvailableLanguage
        {
            /// <summary>
            /// Apart from English_US, English_UK and Default, the member names double as the
            /// language file names.
            /// </summary>
            English_US, English_UK, Spanish, French, Portuguese, German,
            Italian, Russian, Ukrainian, Chinese, Default, Dutch, Polish, Croatian, Hungarian, Czech
        }

        /// <summary>
        /// Available Category
        /// </summary>
        public enum AvailableCategory
        {
            MailerInterface, CConstant, CUpdateProgress, CMessageBox, CIPTextBox, CMainForm, Message
        }

        #endregion

        #region Private General Procedure/Functions

        /// <summary>
        /// General constructor call
        /// </summary>
        public LanguageDataManager()
        {
            // Both tables start as null, so lookups return the original text until a load
            // succeeds.
            m_dsLanguageFile = null;
            m_dtLanguageText = null;
        }

        /// <summary>
        /// load the text and category tables of the given language file
        /// </summary>
        /// <param name="strFileLocation"></param>
        /// <returns></returns>        
        public bool LoadLanguage(string strFileLocation)
        {
            bool bResultReturn = false;
            try
            {
                if (ValidateLanguageFile(strFileLocation))
                {
                    // Needs both the "item" and the "category" tables in the file. If either is
                    // missing, the copy throws and the catch makes the method return false.
                    m_dtLanguageText = m_dsLanguageFile.Tables[strConLanguageTextTableName].Copy();
                    // Makes matching case-sensitive, so "Ok" and "OK" count as different ids.
                    m_dtLanguageText.CaseSensitive = true;

                    m_dtLanguageCategory = m_dsLanguageFile.Tables[strConLanguageCategory].Copy();
                    m_dtLanguageCategory.CaseSensitive = true;

                    bResultReturn = true;
                }
                else
                {
                    m_dtLanguageText = null;
                    m_dtLanguageCategory = null;
                }
            }
            catch (Exception)
            {
                bResultReturn = false;
            }

            // Runs on both success and failure, so only the copied tables remain after a load.
            if (m_dsLanguageFile != null)
            {
                m_dsLanguageFile.Dispose();
                m_dsLanguageFile = null;
            }

            return bResultReturn;
        }

        /// <summary>
        /// load an additional language file
        /// </summary>
        /// <param name="strFileLocation"></param>
        /// <returns></returns>
        public bool LoadAddLanguageFile(string strFileLocation)
        {
            return LoadLanguage(strFileLocation);
        }

        /// <summary>
        /// load the lang file of the selected language from the language folder
        /// </summary>
        /// <param name="selectedLanguage"></param>
        /// <returns></returns>
        public bool LoadPreLanguageFile(AvailableLanguage selectedLanguage, string strLanguageFolderPath)
        {
            // Gets the file name from the controller singleton, so GetInstance creates the
            // controller if none exists yet. Example: folder "Lang" and French give
            // "Lang\French.lang".
            string strSelectedLangFileLocation = strLanguageFolderPath + "\\" +
                LanguageControllerMain.GetInstance.ConvertSelectedLanguage(selectedLanguage) + strConLanguageFileExtension;

            return LoadLanguage(strSelectedLangFileLocation);
        }

       

        public string RetrieveTranslateText(string oriText, AvailableCategory langCategory)
        {
            string strResultReturn = null;
            // Must run before the filter below is built, because it overwrites the shared
            // statement field.
            string strCategoryId = GetLangCategoryId(langCategory);

            // Doubling a quote escapes it inside the filter literal, so "It's" becomes "It''s".
            // Newlines and double quotes become the two-character backslash sequences before
            // matching.
            if (oriText.Contains("'"))  //Error in search text containing the ' in between
                oriText = oriText.Replace("'", "''");
            if (oriText.Contains("\n"))
                oriText = oriText.Replace("\n", "\\n");
            if (oriText.Contains("\""))
                oriText = oriText.Replace("\"", "\\\"");

            m_strDataTableSelectStatement = "id = '" + oriText + "' AND category_Id = '" + strCategoryId + "'";

            // A null category id, a missing table or column, or no matching row sends control to
            // the fallback.
            if (strCategoryId != null && m_dtLanguageText != null && m_dtLanguageText.Columns.Contains(strConID) && m_dtLanguageText.Columns.Contains(strConCategoryId) &&
                m_dtLanguageText.Select(m_strDataTableSelectStatement) != null && m_dtLanguageText.Select(m_strDataTableSelectStatement).Length > 0)
            {
                // When several rows match, the message of the first one is used.
                strResultReturn = m_dtLanguageText.Select(m_strDataTableSelectStatement)[0][strConText].ToString();
            }
            else
            {
                // The fallback undoes only the quote doubling. The steps below turn the backslash
                // sequences back, so a text that held a newline comes back with its real newline.
                strResultReturn = oriText.Replace("''", "'");
            }

            // Also applies to translated messages, so a stored backslash-n sequence is shown as a
            // real newline.
            if (strResultReturn.Contains("\\n"))
                strResultReturn = strResultReturn.Replace("\\n", "\n");
            if (strResultReturn.Contains("\\\""))
                strResultReturn = strResultReturn.Replace("\\\"", "\"");

            return strResultReturn;
        }

        /// <summary>
        /// To retrieve the id for each category
        /// </summary>
        /// <param name="langCategory"></param>
        /// <returns></returns>
        public string GetLangCategoryId(AvailableCategory langCategory)
        {
            string strReturn = null;
            // The enum turns into its member name, so CConstant gives the filter id = 'CConstant'.
            m_strDataTableSelectStatement = "id = '" + langCategory + "'";

            if (m_dtLanguageCategory != null && m_dtLanguageText.Columns.Contains(strConID) &&
                m_dtLanguageCategory.Select(m_strDataTableSelectStatement) != null && m_dtLanguageCategory.Select(m_strDataTableSelectStatement).Length > 0)
            {
                // Returns the category row's category_Id, the value that item rows are matched on.
                // Gives null when no category table is loaded or no row matches.
                strReturn = m_dtLanguageCategory.Select(m_strDataTableSelectStatement)[0][strConCategoryId].ToString();
            }

            return strReturn;
        }

        /// <summary>
        /// validate the language file and copy its data into the data table and dataset
        /// </summary>
        /// <param name="strFileLocation"></param>
        /// <returns></returns>
        private bool ValidateLanguageFile(string strFileLocation)
        {
            bool bResultReturn = false;

            try
            {
                // A missing file returns false before the old DataSet and text table are
                // discarded.
                if (File.Exists(strFileLocation) == false)
                {
                    return bResultReturn;
                }

                // Replaces the DataSet before reading, so rows from an earlier file are not mixed
                // in.
                NewDataTableDataSet();

                // Any read failure, such as malformed XML, is caught and reported as false.
                m_dsLanguageFile.ReadXml(strFileLocation);

                bResultReturn = true;
            }
            catch (Exception)
            {
                bResultReturn = false;
            }

            return bResultReturn;
        }

        /// <summary>
        /// refresh the dataset and data table
        /// </summary>
        private void NewDataTableDataSet()
        {
            // Disposes and replaces the DataSet and the text table. The category table is left for
            // LoadLanguage to set.
            if (m_dsLanguageFile != null)
            {
                m_dsLanguageFile.Dispose();
                m_dsLanguageFile = null;
            }

            if (m_dtLanguageText != null)
            {
                m_dtLanguageText.Dispose();
                m_dtLanguageText = null;
            }

            m_dsLanguageFile = new DataSet();
            m_dtLanguageText = new DataTable();
        }

        #endregion
    }
}
