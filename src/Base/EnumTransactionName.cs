namespace RevitProject.Base
{
    /// <summary>
    /// Enum class for storing details about the trasaction name.
    /// </summary>
    internal enum EnumTransactionName
    {
        /// <summary>
        /// Tansaction
        /// </summary>
        transaction,
        /// <summary>
        /// New
        /// </summary>
        Newtransaction
    }
}
