namespace RevitProject.Model
{
    /// <summary>
    /// Enum class for holding the supported Module type.
    /// </summary>
    internal enum EnumModuleType
    {
        /// <summary>
        /// Unit
        /// </summary>
        Unit = 0,

        /// <summary>
        /// Component
        /// </summary>
        Component = 1,
    }
}
