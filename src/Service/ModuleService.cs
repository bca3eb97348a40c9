/*
 * Parses an XML file into a tree of XMLModel nodes through XMLService and answers two questions
 * about it: whether the first revit-xml node carries version "1.1", and which module nodes it
 * lists. Each call reparses the file from its path. GetModuleList reuses one XMLModelList field,
 * clearing it on every call.
 */
using RevitProject.Base;
using RevitProject.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RevitProject.Service
{
   internal class ModuleService :BaseClass
    {
        #region Private Variables
        /// <summary>
        /// XMLService's Id counter rises by one per parsed node and is never reset, so node ids
        /// keep growing across repeated reads through this one instance.
        /// </summary>
        XMLService xmlService = null;
        XMLModelList xmlModelList = null;
        #endregion
        #region Constructors
        public ModuleService()
        {
            xmlService = new XMLService();
            xmlModelList = new XMLModelList();
        }

       
        #endregion
        public override void CheckBrokenRules()
        {
            throw new NotImplementedException();
        }


        #region Public Methods
        /// <summary>
        /// This method will check for correct xml version for smart products
        /// </summary>
        /// <param name="xMLpath">path of the xml file</param>
        /// <returns></returns>
        internal bool checkForXMLVersion(string xMLpath)
        {
            // A missing or unreadable file gives a null model and an empty search result, so the
            // method returns false instead of throwing.
            XMLModel xMLModel = xmlService.readXML(xmlService.getXElement(xMLpath));
            List<XMLModel> xmlLIst = xmlService.getXMLModelbyNodeName(xMLModel, "revit-xml");
            if(xmlLIst == null)
            {
                return false;
            }
            else if(xmlLIst.Count() == 0)
            {
                return false;
            }
            else if (xmlLIst.FirstOrDefault().listXMLAttribute.Where(m=> m.attributeName == "version").Count() == 0)
            {
                return false;
            }
            else if(xmlLIst.FirstOrDefault().listXMLAttribute.Where(m => m.attributeName == "version").FirstOrDefault().attributeValue != "1.1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// this method will get the list of module present in the xml file
        /// </summary>
        /// <param name="xMLpath">path of xml file.</param>
        /// <returns>return list of module.</returns>
        internal List<ModuleModel> GetModuleList(string xMLpath)
        {   
            XMLModel xMLModel = xmlService.readXML(xmlService.getXElement(xMLpath));
            xmlModelList.Clear();
            foreach (XMLModel xmlItem in xmlService.getXMLModelbyNodeName(xMLModel, "module"))
            {
                xmlModelList.Add(xmlItem);
            }
            // A type of "0" maps to Unit and any other integer to Component, and refdxf becomes
            // Module. A missing type or refdxf attribute throws NullReferenceException, and
            // non-numeric type text throws FormatException.
            return xmlModelList.Where(m => m.node == "module").Select(m => new ModuleModel()
            {
                ModuleType = Convert.ToInt32(m.listXMLAttribute.Find(m2 => m2.attributeName == "type").attributeValue) == (int)EnumModuleType.Unit ? EnumModuleType.Unit.ToString() : EnumModuleType.Component.ToString(),
                Module = m.listXMLAttribute.Find(m1 => m1.attributeName == "refdxf").attributeValue,
                xMLModel = m
            }).ToList();
        }
        #endregion
    }
}
