/*
 * Appends timestamped error lines to a log text file in the user's application data folder. Both
 * logError overloads first create the folder and file if needed, then open a writer in append
 * mode, write, and close it. One overload writes every rule held by a BaseClass; the other writes
 * a single message.
 */
using System;
using System.IO;

namespace RevitProject.Base
{
    static class ErrorLog
    {

        static string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IVRevitPlugin", "log.txt");
        internal static void logError(BaseClass baseClass)
        {
            checkLogFileExist();
            // The timestamp is built once per call, so every rule logged from the same BaseClass
            // shares the same stamp.
            string sLogFormat = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " ==> ";

            StreamWriter sw = new StreamWriter(filepath, true);
            baseClass.ForEach(m => sw.WriteLine(sLogFormat + "ErrorType " + m.ErrorType + "---- Message " + m.Message));
            sw.Flush();
            sw.Close();
        }

        internal static void logError(string Message, ErrorTypeEnums ErrorType)
        {
            checkLogFileExist();
            string sLogFormat = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " ==> ";

            StreamWriter sw = new StreamWriter(filepath, true);
            sw.WriteLine(sLogFormat + "ErrorType " + ErrorType.ToString() + "---- Message " + Message);
            sw.Flush();
            sw.Close();
        }

        private static void checkLogFileExist()
        {
            if (!Directory.Exists(Path.GetDirectoryName(filepath)))
                Directory.CreateDirectory(Path.GetDirectoryName(filepath));

            if (!File.Exists(filepath))
                using (File.Create(filepath)) { };
        }
    }
}
