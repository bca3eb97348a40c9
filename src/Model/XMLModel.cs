using System.Collections.Generic;

namespace RevitProject.Model
{
    /// <summary>
    /// Model class holding one node of an xml file, with its attributes and child nodes.
    /// </summary>
    internal class XMLModel
    {
        #region Constructors
        /// <summary>
        /// Constructor which will initialize the attribute and child lists, so they are never null.
        /// </summary>
        public XMLModel()
        {
            listXMLAttribute = new List<XMLAttributeModel>();
            ChildClasses = new List<XMLModel>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Id of the node, numbered in reading order.
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Id of the parent node; 0 for the root.
        /// </summary>
        public int ParentId { get; set; }

        /// <summary>
        /// Local name of the node.
        /// </summary>
        public string node { get; set; }

        /// <summary>
        /// Text of the node; empty when it has child elements.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Attributes of the node.
        /// </summary>
        public List<XMLAttributeModel> listXMLAttribute { get; set; }

        /// <summary>
        /// Parent node; null for the root.
        /// </summary>
        public XMLModel ParentClass { get; set; }

        /// <summary>
        /// Child nodes in document order.
        /// </summary>
        public List<XMLModel> ChildClasses { get; set; }
        #endregion
    }
}
