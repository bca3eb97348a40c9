namespace RevitProject.Base
{
    /// <summary>
    /// Enum class for representing the types of connectors avaiable.
    /// </summary>
    internal enum EnumConnectorsSystemType
    {
        /// <summary>
        /// Supply
        /// </summary>
        Supply,
        /// <summary>
        /// Inlet
        /// </summary>
        Inlet,
        /// <summary>
        /// Exhaust
        /// </summary>
        Exhaust,
        /// <summary>
        /// Extract
        /// </summary>
        Extract
    }
}
