using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using RevitProject.Base;

namespace RevitProject.Service
{
    /// <summary>
    /// Maps the connection types of the xml file to Revit's connector types.
    /// </summary>
    internal static class ConnectorsService
    {
        /// <summary>
        /// Gets the connector profile for the shape of the connection.
        /// </summary>
        /// <param name="geometryType">Shape of the connection.</param>
        /// <returns>Rectangular for Rectangle, Round for Circle.</returns>
        internal static ConnectorProfileType GetConnectorProfileType(EnumConnectorGeometryType geometryType)
        {
            switch (geometryType)
            {
                case EnumConnectorGeometryType.Rectangle:
                    return ConnectorProfileType.Rectangular;
                case EnumConnectorGeometryType.Circle:
                    return ConnectorProfileType.Round;
                default:
                    throw new ArgumentOutOfRangeException("geometryType");
            }
        }

        /// <summary>
        /// Gets the duct system for the system of the connection.
        /// </summary>
        /// <param name="systemType">System of the connection.</param>
        /// <returns>SupplyAir, ExhaustAir, ReturnAir or OtherAir.</returns>
        internal static DuctSystemType GetDuctSystemType(EnumConnectorsSystemType systemType)
        {
            switch (systemType)
            {
                case EnumConnectorsSystemType.Supply:
                    return DuctSystemType.SupplyAir;
                case EnumConnectorsSystemType.Exhaust:
                    return DuctSystemType.ExhaustAir;
                case EnumConnectorsSystemType.Extract:
                    return DuctSystemType.ReturnAir;
                case EnumConnectorsSystemType.Inlet:
                    return DuctSystemType.OtherAir;
                default:
                    throw new ArgumentOutOfRangeException("systemType");
            }
        }
    }
}
