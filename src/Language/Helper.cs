/*
 * Chooses the interface language and stores the choice in a file under application data, written
 * as the integer value of EnumLanguage in text form. AllLanguages is built lazily with English
 * first and Swedish last. CurrentLanguage is also resolved lazily: on first read, the stored value
 * picks the first entry if it is English and the last entry otherwise. Setting CurrentLanguage and
 * calling setLanguageToFile are separate steps, so callers must do both to change the language now
 * and keep it for later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RevitProject.Language
{
    internal class Helper
    {
        static List<ILanguage> _AllLanguages;

        static ILanguage _CurrentLanguage;
        internal static ILanguage CurrentLanguage
        {
            get
            {
                // The file is read only once. After that, only the setter changes the language.
                if (_CurrentLanguage == null)
                    _CurrentLanguage = GetLanguageFromFile() == EnumLanguage.English ? AllLanguages.First() : AllLanguages.Last();

                return _CurrentLanguage;
            }
            set { _CurrentLanguage = value; }
        }

        private static EnumLanguage GetLanguageFromFile()
        {
            return (new Helper()).ReadFile();
        }

        /// <summary>
        /// Sets the language to file.
        /// </summary>
        /// <param name="enumLanguage">The enum language.</param>
        /// <returns></returns>
        internal bool setLanguageToFile(EnumLanguage enumLanguage)
        {
            // Writing the file does not update the cached CurrentLanguage.
            return WriteFile(enumLanguage);
        }

        internal static List<ILanguage> AllLanguages
        {
            get
            {
                // The list order matters: CurrentLanguage relies on English being First() and
                // Swedish being Last().
                if (_AllLanguages == null)
                {
                    _AllLanguages = new List<ILanguage>();
                    _AllLanguages.Add(new EnglishLanguage());
                    _AllLanguages.Add(new SwedishLanguage());
                }
                return _AllLanguages;
            }

        }

        string FilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IVRevitPlugin\\lang.bin";

        /// <summary>
        /// Writes the file.
        /// </summary>
        /// <param name="enumLanguage">The enum language.</param>
        /// <returns></returns>
        private bool WriteFile(EnumLanguage enumLanguage)
        {
            System.IO.TextWriter tw = null;
            try
            {
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(FilePath)))
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath));

                // StreamWriter without the append flag overwrites the file, so it holds only the
                // latest choice.
                using (tw = new System.IO.StreamWriter(FilePath))
                {
                    tw.WriteLine((int)enumLanguage);
                }
                return true;
            }
            catch
            {
                // Any failure, such as a denied folder or locked file, is reported as false
                // instead of thrown.
                return false;
            }
            finally
            {
                if (tw != null)
                    tw.Close();
            }
        }

        /// <summary>
        /// Reads the file.
        /// </summary>
        /// <returns></returns>
        private EnumLanguage ReadFile()
        {
            System.IO.TextReader tr = null;
            try
            {
                using (tr = new System.IO.StreamReader(FilePath))
                {
                    // ReadLine returns null on an empty file, and Convert.ToInt32 turns null into
                    // 0, which is then cast to EnumLanguage.
                    return (EnumLanguage)Convert.ToInt32(tr.ReadLine());
                }
            }
            catch
            {
                // A missing file, unreadable file or non-numeric content falls back to Swedish.
                return EnumLanguage.Swedish;
            }
            finally
            {
                if (tr != null)
                    tr.Close();
            }
        }

    }
}
