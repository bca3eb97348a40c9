using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RevitProject.Model;
using RevitProject.Base;

namespace RevitProject.Service
{
    /// <summary>
    /// Service class containing the code for reading xml and parsing it.
    /// </summary>
    internal class XMLService : BaseClass
    {
        #region Private Variables
        /// <summary>
        /// xmlmodel List holding all the xml contents from the given xml file.
        /// </summary>
        XMLModelList xmlModelList = null;

        /// <summary>
        /// Variable holding the value of the current Id.
        /// </summary>
        int Id = 1;
        #endregion

        #region private Method

        /// <summary>
        /// Overloaded method which will read the complete xml file nested child elements.
        /// Here child elments can have more child.
        /// </summary>
        /// <param name="element">element variable to start eading the xml file.</param>
        /// <param name="parentId">parent the node of the element.</param>
        void readXML(XElement element, int parentId)
        {
            // Builds the flat form: each node records its parent's id instead of a reference and
            // is added to the shared list before its children.
            XMLModel xMLModel = new XMLModel();
            xMLModel.node = element.Name.LocalName;
            // Elements with child elements get an empty Value; only leaf elements keep their text.
            xMLModel.Value = element.HasElements == true  ? "" : element.Value;
            xMLModel.ParentId = parentId;
            xMLModel.id = Id;
            foreach (XAttribute attributeXml in element.Attributes())
            {
                xMLModel.listXMLAttribute.Add(new XMLAttributeModel { attributeValue = attributeXml.Value, attributeName = attributeXml.Name.LocalName });
            }
            xmlModelList.Add(xMLModel);

            // Ids come from one counter on this instance that is never reset, so they stay unique
            // across every file it reads. Numbering is depth-first: root 1, its first child 2,
            // that child's child 3, the root's second child 4.
            Id++;
            foreach (var item in element.Elements())
            {
                readXML(item,xMLModel.id);
            }
        }
        #endregion



        #region Public Methods
        /// <summary>
        /// Constructor class.
        /// </summary>
        public XMLService()
        {
            xmlModelList = new XMLModelList();
        }

        /// <summary>
        /// Method to get Element from the xml file.
        /// </summary>
        /// <param name="filePath">Path of the xml file.</param>
        /// <returns>Xelement instance of the xml file.</returns>
        public XElement getXElement(string filePath)
        {
            try
            {
                // Returns null when the file is absent, which is recorded as a broken rule, or
                // when loading throws.
                if (System.IO.File.Exists(filePath))
                {
                    return XElement.Load(filePath);
                }
                else
                {
                    addBrokenRule("File not found", ErrorTypeEnums.IO);
                    return null;
                }
            }
            catch
            {
                ExtensionMethodsBase.CatchError("Unable to read XML File.");
                return null;
            }
        }

        public override void CheckBrokenRules()
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Method which will read the complete xml file.
        /// Wihtin the file each tag can have child nodes all theses child node will be taken intoconsideration.
        /// </summary>
        /// <param name="xMLPath">Path of the xml file.</param>
        /// <returns></returns>
        public XMLModelList readXML(string xMLPath)
        {
            XElement element = XElement.Load(xMLPath);

            readXML(element, 0);
            return xmlModelList;

        }

        /// <summary>
        /// Builds the tree form: each node is attached to its parent, in document order, before its
        /// own children are read.
        /// </summary>
        public XMLModel readXML(XElement element, XMLModel parent = null)
        {
            // No element (getXElement found no readable file) gives no model.
            if (element == null)
                return null;
            XMLModel xmlModel = new XMLModel();
            xmlModel.node = element.Name.LocalName;
            xmlModel.Value = element.HasElements == true ? "" : element.Value;
            xmlModel.id = Id;
            xmlModel.ParentClass = parent;
            if (parent != null)
            {
                parent.ChildClasses.Add(xmlModel);
            }
            foreach (XAttribute attributeXml in element.Attributes())
            {
                xmlModel.listXMLAttribute.Add(new XMLAttributeModel { attributeValue = attributeXml.Value, attributeName = attributeXml.Name.LocalName });
            }
            Id++;
            foreach (var item in element.Elements())
            {
                readXML(item, xmlModel);
            }

            return xmlModel;
        }

        /// <summary>
        /// Recursive method to get the list of all the node given by the nodeName
        /// from the xmlModke=l supplied
        /// </summary>
        /// <param name="xMLModel">xmlModel from which all the childeren of the supplied node are also to be taken into account.</param>
        /// <param name="NodeName">nodeName to be fetched from the xml</param>
        /// <param name="xMLModelList">defining the return list...in a recursive manner the same list will be added here again</param>
        /// <returns>a list of XMLMdoel</returns>
        public List<XMLModel> getXMLModelbyNodeName(XMLModel xMLModel, string NodeName, List<XMLModel> xMLModelList=null)
        {
            if(xMLModelList == null)
            {
                xMLModelList = new XMLModelList();
            }
            // A file that could not be read has no nodes.
            if (xMLModel == null)
            {
                return xMLModelList;
            }
            
            // Matches on local name only, so namespaces are ignored. The start node itself is
            // included, and results come in depth-first document order.
            if (xMLModel.node == NodeName)
            {
                xMLModelList.Add(xMLModel);
            }
            foreach (XMLModel item in xMLModel.ChildClasses)
            {
                getXMLModelbyNodeName(item, NodeName, xMLModelList);
            }
            
            return xMLModelList;
        }

        internal string getFamilyName(string xMLPath)
        {
            XMLModel xMLModel = readXML(getXElement(xMLPath));
            // Uses the first generalinfo node and replaces commas with spaces, so "A,B" becomes "A
            // B". A missing or unreadable file, generalinfo node or attribute throws.
            return getXMLModelbyNodeName(xMLModel, "generalinfo")[0].listXMLAttribute.Find(m => m.attributeName == "air-handler-unit-term").attributeValue.Replace(",", " ");
        }

        #endregion

    }
}
