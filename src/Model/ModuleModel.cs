using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RevitProject.Model
{
    /// <summary>
    /// Model class representing one row of the module grid.
    /// </summary>
    internal class ModuleModel
    {
        /// <summary>
        /// Whether the module is ticked for insertion.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Type of the module: Unit or Component.
        /// </summary>
        public string ModuleType { get; set; }

        /// <summary>
        /// Name of the module: its drawing file (refdxf).
        /// </summary>
        public string Module { get; set; }

        /// <summary>
        /// The module node of the xml file.
        /// </summary>
        public XMLModel xMLModel { get; set; }

        /// <summary>
        /// Connections of the module, in document order; hidden from the module grid.
        /// </summary>
        [Browsable(false)]
        public List<connection> con
        {
            get
            {
                XMLModel connectionData = xMLModel.ChildClasses.Find(m => m.node == "connection-data");
                if (connectionData == null)
                    return new List<connection>();
                return connectionData.ChildClasses.Where(m => m.node == "connection").Select(m => new connection(m)).ToList();
            }
        }
    }
}
