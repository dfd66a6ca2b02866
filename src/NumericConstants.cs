/*
 * Holds named compile-time literals for the plugin helpers. Because they are const fields, every
 * caller, including the tests assembly, gets the value compiled in, so a change takes effect only
 * after callers rebuild.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    /// <summary>
    /// Named literal values used by the plugin helpers.
    /// </summary>
    internal class NumericConstants
    {
        internal const bool CONST_BOOL_AllowReOrderTrue = true;

        internal const int CONST_INT_Value_Negative_One = -1;
        internal const int CONST_INT_Value_Zero = 0;
        internal const int CONST_INT_Value_One = 1;
        internal const int CONST_INT_Value_Six = 6;

        internal const short CONST_SHORT_ScreenResolutionX16 = 16;
        internal const short CONST_SHORT_ScreenResolutionY16 = 16;

        internal const string CONST_STRING_Comma = ",";
        internal const string CONST_STRING_ForwardSlash = "/";
    }
}
