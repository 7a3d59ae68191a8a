/*
 * Pairs a category with a text, both set once in the constructor and exposed through read-only
 * properties; LanguageControllerMain.GetText returns the text unchanged.
 */
namespace LanguageController
{
    public class LanguageTextStructure
    {
        #region Private Variables

        string m_Text;
        string m_Category;

        #endregion

        #region Class General

        public LanguageTextStructure(string category, string text)
        {
            m_Category = category;
            m_Text = text;
        }

        #endregion

        #region Class Properties

        public string GetCategory
        {
            get { return m_Category; }
        }

        public string GetText
        {
            get { return m_Text; }
        }
        #endregion
    }
}
