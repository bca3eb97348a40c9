namespace RevitProject.Base
{
    /// <summary>
    /// Extension and helper methods shared by the services.
    /// </summary>
    internal static class ExtensionMethodsBase
    {
        /// <summary>
        /// Logs the message of a caught error.
        /// </summary>
        /// <param name="Message">The message.</param>
        internal static void CatchError(string Message)
        {
            ErrorLog.logError(Message, ErrorTypeEnums.Catch);
        }

        /// <summary>
        /// Takes the tab characters out of the string.
        /// </summary>
        /// <param name="value">The string.</param>
        /// <returns>The string without tabs.</returns>
        internal static string TrimStringTab(this string value)
        {
            return value.Replace("\t", "");
        }
    }
}
