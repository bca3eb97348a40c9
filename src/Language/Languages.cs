/*
 * Supplies the interface text for each language through two ILanguage implementations. Each
 * property returns a fixed string in that language. Name identifies the language, and Helper
 * compares it with the stored choice. ToString returns the enum name, so a control that lists
 * ILanguage objects shows names such as English and Swedish. A new string needs a matching
 * property in both classes to satisfy ILanguage.
 */
namespace RevitProject.Language
{
    /// <summary>
    /// Placed first in Helper.AllLanguages, so it is chosen when the stored language is English.
    /// </summary>
    public class EnglishLanguage : ILanguage
    {
        public EnumLanguage Name
        {
            get { return EnumLanguage.English; }
        }

        public string xMLFileIsNotValid
        {
            get { return "XML File is Not valid"; }
        }
        public string xMLFileNotFound
        {
            get { return "XML file not found"; }
        }
        public string xMLFileError
        {
            get { return "File is not a valid import file."; }
        }

        public string Language
        {
            get { return "Select Language"; }
        }

        public string Browse
        {
            get { return "Browse"; }
        }

        public string Module
        {
            get { return "Module"; }
        }

        public string Properties
        {
            get { return "Properties"; }
        }

        public string Insert
        {
            get { return "Insert"; }
        }

        public string Cancel
        {
            get { return "Cancel"; }
        }

        public string Moduletype
        {
            get { return "Module type"; }
        }

        public string ModuleName
        {
            get { return "Module name"; }
        }

        public string Description
        {
            get { return "Description"; }
        }

        public string Value
        {
            get { return "Value"; }
        }

        public string Units
        {
            get { return "Units"; }
        }
        /// <summary>
        /// Returning the enum name lets language objects be bound directly to a selection list
        /// without a display member.
        /// </summary>
        public override string ToString()
        {
            return Name.ToString();
        }
    }
    /// <summary>
    /// Placed last in Helper.AllLanguages, so it is chosen for any stored value other than English
    /// and whenever the language file cannot be read.
    /// </summary>
    public class SwedishLanguage : ILanguage
    {
        public EnumLanguage Name
        {
            get { return EnumLanguage.Swedish; }
        }


        public string xMLFileNotFound
        {
            get { return "XML file not found"; }
        }
        public string xMLFileError
        {
            get { return "File is not a valid import file."; }
        }

        public string xMLFileIsNotValid
        {
            get { return "XML File is Not valid"; }
        }

        public string Language
        {
            get { return "Välj språk"; }
        }

        public string Browse
        {
            get { return "Bläddra"; }
        }

        public string Module
        {
            get { return "Modul"; }
        }

        public string Properties
        {
            get { return "Egenskaper"; }
        }

        public string Insert
        {
            get { return "Sätt in"; }
        }

        public string Cancel
        {
            get { return "Avbryt"; }
        }

        public string Moduletype
        {
            get { return "Modultyp"; }
        }

        public string ModuleName
        {
            get { return "Modulnamn"; }
        }

        public string Description
        {
            get { return "Egenskapsnamn"; }
        }

        public string Value
        {
            get { return "Värde"; }
        }

        public string Units
        {
            get { return "Enhet"; }
        }
        /// <summary>
        /// Like the English class, this shows the enum name rather than a translated label.
        /// </summary>
        public override string ToString()
        {
            return Name.ToString();
        }
    }

}
