namespace RevitProject.Language
{
    /// <summary>
    /// Interface class describing all the properties of the language variables.
    /// </summary>
    public interface ILanguage
    {
        /// <summary>
        /// Name of the Language.
        /// </summary>
        EnumLanguage Name { get; }
        /// <summary>
        /// Variable for invalid XML file.
        /// </summary>
        string xMLFileIsNotValid { get; }

        /// <summary>
        /// Variable for XML File not found.
        /// </summary>
        string xMLFileNotFound { get; }

        /// <summary>
        /// Variable for XMLFile error.
        /// </summary>
        string xMLFileError { get; }

        /// <summary>
        /// Variable for Language name.
        /// </summary>
        string Language { get; }

        /// <summary>
        /// Variable holding the browse button text.
        /// </summary>
        string Browse { get; }

        /// <summary>
        /// Variable holding the module tab text.
        /// </summary>
        string Module { get; }

        /// <summary>
        /// Variable holding the properties tab text.
        /// </summary>
        string Properties { get; }

        /// <summary>
        /// Variable holding the insert text.
        /// </summary>
        string Insert { get; }

        /// <summary>
        /// Variable holding the cancel text.
        /// </summary>
        string Cancel { get; }

        /// <summary>
        /// Variable holding module typetext
        /// </summary>
        string Moduletype { get; }

        /// <summary>
        /// Variable holding ModuleName text.
        /// </summary>
        string ModuleName { get; }

        /// <summary>
        /// Variable holding Description text.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Variable for Value text.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Variable for unit text.
        /// </summary>
        string Units { get; }

    }
}
