using RevitProject.Base;
using RevitProject.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RevitProject.Service
{
    /// <summary>
    /// Service Class for the properties Tab in the main window.
    /// </summary>
    internal class PropertiesService
    {
        #region Private Variables

        //creating instance of xml service
        XMLService xmlService = null;
        /// <summary>
        /// Model for storing the readed values of the xml files.
        /// </summary>
        XMLModelList xmlModelList = null;

        /// <summary>
        /// List of the properties.
        /// </summary>
        List<PropertiesModel> propertyModelList = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for initializing the xmlService and xmlModelList.
        /// </summary>
        public PropertiesService()
        {
            xmlService = new XMLService();
            xmlModelList = new XMLModelList();
        }
        #endregion

        /// <summary>
        /// Method to get the properties list.
        /// </summary>
        /// <param name="xMLPath">Path of the xml file.</param>
        /// <returns>List of the properties PropertiesModel.</returns>
        public List<PropertiesModel> getProperties(string xMLPath)
        {
            // A fresh list on every call, so lists returned by earlier calls are left unchanged.
            propertyModelList = new List<PropertiesModel>();
            //reads the xml file along with the childclasses
            XMLModel xMLModel = xmlService.readXML(xmlService.getXElement(xMLPath));
            //get all the rows taged in xml which has child elements.
            PropertiesModel properties;
            // Children of a row map by position: first to description, last to Units, everything
            // between to value. Children A, B, C, D give description A, value "B C", Units D; a
            // single child sets only description.
            foreach (XMLModel xmlItem in xmlService.getXMLModelbyNodeName(xMLModel, "row"))
            {
                properties = new PropertiesModel();

                foreach (XMLModel itemXmlModel in xmlItem.ChildClasses)
                {
                    if (itemXmlModel == xmlItem.ChildClasses.First())
                    {
                        properties.description = itemXmlModel.Value;
                    }
                    else if (itemXmlModel == xmlItem.ChildClasses.Last() && itemXmlModel != xmlItem.ChildClasses.First())
                    {
                        properties.Units = itemXmlModel.Value;
                    }
                    else
                    {
                        properties.value = itemXmlModel.Value;
                    }
                }
                //only rows with nested child elements are added.
                if (xmlItem.ChildClasses.Count() !=0)
                    propertyModelList.Add(properties);
            }
            return propertyModelList;
        }

        /// <summary>
        /// Overloaded method for getting propoerties for the selected products.
        /// </summary>
        /// <param name="xMLPath">Path of the xml file.</param>
        /// <param name="SelectedModuleModel">Selected Module from the Module List.</param>
        /// <param name="getAll">get is set to returns all the properties.</param>
        /// <returns>List of the Properties.</returns>
        public List<PropertiesModel> getProperties(string xMLPath, ModuleModel SelectedModuleModel, bool getAll = false)
        {
            // A fresh list on every call, so lists returned by earlier calls are left unchanged.
            propertyModelList = new List<PropertiesModel>();
            /*
             * Reads the complete xml file from the supplied path.
             */
            XMLModel xMLModel = xmlService.readXML(xmlService.getXElement(xMLPath));
            

            /*
             * Gets all the modules in the xml file.
             */
            foreach (XMLModel xmlItem in xmlService.getXMLModelbyNodeName(xMLModel, "module"))
            {
                //skip if this module is not the selected module.
                if (SelectedModuleModel.Module != xmlItem.listXMLAttribute.Find(m => m.attributeName == "refdxf").attributeValue)
                {
                    continue;
                }
                //get the module parameter for the selected module.
                XMLModel moduleParameters = xmlItem.ChildClasses.Find(m => m.node == "module-parameters");
                // A matching module without module-parameters ends the whole search here,
                // returning only what earlier matching modules added.
                if (moduleParameters == null)
                {
                    return propertyModelList;
                }

                //get the parameters from the selected module parameter node.
                foreach (XMLModel itemParameter in moduleParameters.ChildClasses)
                {
                    PropertiesModel properties = new PropertiesModel();
                    // Only parameter children are read; other nodes under module-parameters are
                    // ignored.
                    if (itemParameter.node == "parameter")
                    {
                        properties.value = itemParameter.Value;
                        try
                        {
                            // visible is read before getAll is tested, so a parameter lacking it
                            // throws even when getAll is true. Only "1" counts as visible.
                            properties.Visible = itemParameter.listXMLAttribute.Find(m => m.attributeName == "visible").attributeValue == "1";
                            if (properties.Visible || getAll == true)//if true then only add the details
                            {
                                /*
                                 * This function will select the text to use for the description from the xml file.
                                 * if the language is english then engtext will be selected from the xml for description
                                 * else svtext will be used.
                                 */
                                string descriptionText = (Language.Helper.CurrentLanguage.Name == Language.EnumLanguage.Swedish ? "svtext" : "engtext");
                                // Every attribute read from here on must be present; a missing one
                                // makes Find return null and the access throw into the catch
                                // below.
                                properties.description = itemParameter.listXMLAttribute.Find(m => m.attributeName == descriptionText).attributeValue;

                                //adding extra properties of the xml file.
                                properties.Units = itemParameter.listXMLAttribute.Find(m => m.attributeName == "unit").attributeValue;
                                properties.parameterName = itemParameter.listXMLAttribute.Find(m => m.attributeName == "parameter-name").attributeValue;
                                properties.parameterType = itemParameter.listXMLAttribute.Find(m => m.attributeName == "parameter-type").attributeValue;
                                properties.parameterGroup = itemParameter.listXMLAttribute.Find(m => m.attributeName == "parameter-group").attributeValue;
                                properties.isInstanceParameter = itemParameter.listXMLAttribute.Find(m => m.attributeName == "is-instance").attributeValue == "1";
                                propertyModelList.Add(properties);
                            }

                        }
                        catch
                        {
                            // The inner try logs with the parameter name when it exists and falls
                            // back to a message without it. Either way the exception is rethrown,
                            // so one bad parameter fails the whole call.
                            try
                            {
                                ErrorLog.logError("There was an error in parameter of " + xmlItem.node + "on parameter" + itemParameter.listXMLAttribute.Find(m => m.attributeName == "parameter-name").attributeValue, ErrorTypeEnums.File);
                            }
                            catch
                            {
                                ErrorLog.logError("There was an error in parameter of " + xmlItem.node + ". unable to get parameter name", ErrorTypeEnums.File);
                            }
                            throw;
                        }
                    }
                }
            }
            return propertyModelList;
        }

        /// <summary>
        /// Method to get the connection properties from the xml file for the supplied parameters.
        /// </summary>
        /// <param name="xMLPath">Path of the xml file.</param>
        /// <param name="SelectedModuleModel">selected module from the list.</param>
        /// <param name="connectorId">Connector id to select the connection of the module.</param>
        /// <returns>List of connection properties PropertyModel.</returns>
        public List<PropertiesModel> getConnectionProperties(string xMLPath, ModuleModel SelectedModuleModel, string connectorId)
        {
            // A fresh list on every call, so lists returned by earlier calls are left unchanged.
            propertyModelList = new List<PropertiesModel>();
            /*
             * Reads the supplied xml file from the supplied path.
             */
            XMLModel xMLModel = xmlService.readXML(xmlService.getXElement(xMLPath));

            /*
             * Iterating through all the modules
             */
            foreach (XMLModel xmlItem in xmlService.getXMLModelbyNodeName(xMLModel, "module"))
            {
                //skip to the next iteration when the selected module is not equal to the module of current xml node.
                if (SelectedModuleModel.Module != xmlItem.listXMLAttribute.Find(m => m.attributeName == "refdxf").attributeValue)
                {
                    continue;
                }
                /*
                 * Getting the connextion data and the selected connection node from the xml file.
                 */
                XMLModel selectedConnectionData = xmlItem.ChildClasses.Find(m => m.node == "connection-data").ChildClasses.Find(m => m.node == "connection" && m.listXMLAttribute.Find(a => a.attributeName == "id").attributeValue == connectorId);
                if (selectedConnectionData == null)
                {
                    continue;//no connection with this id in the module: skip to next iteration
                }
                //fill the module Parameter from the selected connector.
                List<XMLModel> moduleParameters = selectedConnectionData.ChildClasses.Where(m => m.node == "parameter").ToList();
                if (moduleParameters == null)
                {
                    ErrorLog.logError("Connectors parameter not found in module" + SelectedModuleModel.Module + " with connection id " + connectorId, ErrorTypeEnums.File);
                }
                else
                {
                    foreach (XMLModel itemParameter in moduleParameters)
                    {
                        PropertiesModel properties = new PropertiesModel();
                        if (itemParameter.node == "parameter")
                        {
                            // value is set before the attributes are read, but the object is added
                            // only after both attributes succeed.
                            properties.value = itemParameter.Value;
                            try
                            {

                                //getting the unit and the parameter name of the parameter
                                properties.Units = itemParameter.listXMLAttribute.Find(m => m.attributeName == "unit").attributeValue;
                                // unit and parameter-name must both be present; either one missing
                                // throws into the catch below.
                                properties.parameterName = itemParameter.listXMLAttribute.Find(m => m.attributeName == "parameter-name").attributeValue;
                                propertyModelList.Add(properties);

                            }
                            catch
                            {
                                // Logs with the parameter name when it exists, otherwise without
                                // it; the exception is then rethrown to the caller.
                                try
                                {
                                    ErrorLog.logError("There was an error in parameter of " + xmlItem.node + "on parameter" + itemParameter.listXMLAttribute.Find(m => m.attributeName == "parameter-name").attributeValue, ErrorTypeEnums.File);
                                }
                                catch
                                {
                                    ErrorLog.logError("There was an error in parameter of " + xmlItem.node + ". unable to get parameter name", ErrorTypeEnums.File);
                                }
                                throw;
                            }
                        }
                    }
                }
            }
            return propertyModelList;
        }
    }
}
