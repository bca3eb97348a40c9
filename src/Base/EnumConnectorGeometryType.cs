namespace RevitProject.Base
{   /// <summary>
    /// Enum class for representing Shape type of the Connector.
    /// </summary>
    internal enum EnumConnectorGeometryType
    {   
        /// <summary>
        /// Rectangle
        /// </summary>
        Rectangle,
        /// <summary>
        /// Circle
        /// </summary>
        Circle
    }
}
