/*
 * Checks the services beneath Browse and Insert directly, without the form. It covers how
 * ModuleService reads modules and connections from the product XML, how ConnectorsService maps
 * connection enums onto Revit connector profiles and duct systems, and which documents the XML
 * version check accepts.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using RevitProject.Base;
using RevitProject.Model;
using RevitProject.Service;
using Xunit;

namespace RevitProject.Tests
{
    /// <summary>The rules that Browse and Insert rest on.</summary>
    public class RulesTests
    {
        static string WriteXml(string xml)
        {
            // A GUID name gives each call a file of its own, so calls do not overwrite each
            // other's files.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void Connections_AreReadInDocumentOrderAsTheyStand()
        {
            var modules = new ModuleService().GetModuleList(WriteXml(Support.ProductXml));
            connection[] connections = modules[0].con.ToArray();

            Assert.Equal(new[] { "1", "2" }, connections.Select(m => m.ConnectionId));
            Assert.Equal(EnumConnectorsSystemType.Supply, connections[0].connectorsType);
            Assert.Equal(EnumConnectorGeometryType.Rectangle, connections[0].ConnectorGeometryType);
            Assert.Equal(new[] { 0.4, 0.6 }, new[] { connections[0].Height, connections[0].width });
            // The insertion-point attribute "0 0.5 1" is split into the vector's X, Y and Z.
            Assert.Equal("(0, 0.5, 1)", connections[0].insertionPointVector.ToString());
            Assert.Equal("(1, 0, 0)", connections[1].directionalVector.ToString());
            Assert.Equal(EnumConnectorsSystemType.Extract, connections[1].connectorsType);
            Assert.Equal(EnumConnectorGeometryType.Circle, connections[1].ConnectorGeometryType);
            // The second module has no connection-data element and gets an empty list, not null;
            // Assert.Empty would throw on null.
            Assert.Empty(modules[1].con);
        }

        [Fact]
        public void ConnectorTypes_MapToRevitProfilesAndDuctSystems()
        {
            Assert.Equal(ConnectorProfileType.Rectangular, ConnectorsService.GetConnectorProfileType(EnumConnectorGeometryType.Rectangle));
            Assert.Equal(ConnectorProfileType.Round, ConnectorsService.GetConnectorProfileType(EnumConnectorGeometryType.Circle));
            Assert.Equal(DuctSystemType.SupplyAir, ConnectorsService.GetDuctSystemType(EnumConnectorsSystemType.Supply));
            Assert.Equal(DuctSystemType.ExhaustAir, ConnectorsService.GetDuctSystemType(EnumConnectorsSystemType.Exhaust));
            // Extract maps to ReturnAir, not ExhaustAir.
            Assert.Equal(DuctSystemType.ReturnAir, ConnectorsService.GetDuctSystemType(EnumConnectorsSystemType.Extract));
            Assert.Equal(DuctSystemType.OtherAir, ConnectorsService.GetDuctSystemType(EnumConnectorsSystemType.Inlet));
        }

        [Fact]
        public void XmlVersionCheck_RefusesAMissingVersionAndAnotherRoot()
        {
            ModuleService moduleService = new ModuleService();
            Assert.True(moduleService.checkForXMLVersion(WriteXml(Support.ProductXml)));
            // A revit-xml root with no version attribute is refused.
            Assert.False(moduleService.checkForXMLVersion(WriteXml("<revit-xml><modules /></revit-xml>")));
            // Version 1.1 on another root element is refused as well, so the check looks at the
            // root's name as well as its version.
            Assert.False(moduleService.checkForXMLVersion(WriteXml("<product version=\"1.1\" />")));
        }
    }
}
