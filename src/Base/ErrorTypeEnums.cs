namespace RevitProject.Base
{
    /// <summary>
    /// Enum class fro representing error types.
    /// </summary>
    internal enum ErrorTypeEnums
    {
        /// <summary>
        /// General
        /// </summary>
        General = 0,

        /// <summary>
        /// Test
        /// </summary>
        test = 1,

        /// <summary>
        /// File
        /// </summary>
        File = 2,

        /// <summary>
        /// IO
        /// </summary>
        IO = 3,

        /// <summary>
        /// Catch
        /// </summary>
        Catch = 4
    }
}
