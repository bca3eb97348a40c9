using System;
using System.Globalization;
using Autodesk.Revit.DB;
using RevitProject.Base;

namespace RevitProject.Model
{
    /// <summary>
    /// Model class for one connection of a module, read from its connection node.
    /// </summary>
    internal class connection
    {
        #region Constructors
        /// <summary>
        /// Reads the connection from its node. Numbers use a dot and vectors are "x y z"; the values
        /// are taken as they stand.
        /// </summary>
        /// <param name="connectionXml">The connection node of the xml file.</param>
        public connection(XMLModel connectionXml)
        {
            Func<string, string> attribute = name => connectionXml.listXMLAttribute.Find(m => m.attributeName == name)?.attributeValue;
            Func<string, XYZ> vector = name =>
            {
                double[] coordinates = Array.ConvertAll(attribute(name).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), m => Convert.ToDouble(m, CultureInfo.InvariantCulture));
                return new XYZ(coordinates[0], coordinates[1], coordinates[2]);
            };
            ConnectionId = attribute("id");
            connectorsType = (EnumConnectorsSystemType)Enum.Parse(typeof(EnumConnectorsSystemType), attribute("system-type"));
            ConnectorGeometryType = (EnumConnectorGeometryType)Enum.Parse(typeof(EnumConnectorGeometryType), attribute("geometry-type"));
            Height = Convert.ToDouble(attribute("height"), CultureInfo.InvariantCulture);
            width = Convert.ToDouble(attribute("width"), CultureInfo.InvariantCulture);
            insertionPointVector = vector("insertion-point");
            directionalVector = vector("direction");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Id of the connection within its module.
        /// </summary>
        public string ConnectionId { get; set; }

        /// <summary>
        /// System of the connection.
        /// </summary>
        public EnumConnectorsSystemType connectorsType { get; set; }

        /// <summary>
        /// Shape of the connection.
        /// </summary>
        public EnumConnectorGeometryType ConnectorGeometryType { get; set; }

        /// <summary>
        /// Height, or the size of a round connection.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Width of a rectangular connection.
        /// </summary>
        public double width { get; set; }

        /// <summary>
        /// Point where the connection sits.
        /// </summary>
        public XYZ insertionPointVector { get; set; }

        /// <summary>
        /// Direction the connection faces.
        /// </summary>
        public XYZ directionalVector { get; set; }
        #endregion
    }
}
