using System;

namespace RevitProject.Language
{
    /// <summary>
    /// Enum class for representing language names.
    /// </summary>
    public enum EnumLanguage
    {
        /// <summary>
        /// English Representation
        /// </summary>
        English = 0,

        /// <summary>
        /// Swedish Representation.
        /// </summary>
        Swedish = 1,
    };
}
