/*
 * Holds fixed English interface strings as compile-time constants, grouped by component: a button
 * label, a call action, a login agreement label and a chat close prompt.
 */
namespace LanguageController
{
    public class LanguageConstantString
    {
        #region General Button Constants
        public const string Button_OK = "OK";
        #endregion

        #region Component call Constants

        public const string CallControl_MakeCall = "Make Call";

        #endregion

        #region Component Login

        public const string Login_Label_LicenceAgrement = "I agree to the agreement.....";
    
        #endregion

        #region Component IM

        public const string Chat_Dialog_Close = "Are You sure you want to close chat dialog?";
        #endregion
    }
}
