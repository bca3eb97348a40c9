/*
 * Runs a Revit add-in dialog that turns a module from a ZIP package into a loaded equipment
 * family. Browse reads the ZIP's file list, validates the first XML entry and fills the module
 * grid. Selecting a row refreshes the properties grid from the same XML. Insert opens a family
 * template stored beside the assembly and imports the first checked module's DWG. It adds one
 * small extrusion per connection, with a duct connector on one of its flat faces, and writes
 * family parameters taken from the XML. The family is then saved to a temporary folder and loaded
 * into the active project, and its first type is kept in familySymbols.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using RevitProject.Service;
using System.Reflection;
using System.Collections.Generic;
using RevitProject.Model;
using RevitProject.Base;
using Autodesk.Revit.Attributes;
using System.Linq;
using RevitProject.Language;
using View = Autodesk.Revit.DB.View;
namespace RevitProject
{
    /// <summary>
    /// The form keeps its working state in fields: the ZIP file list and the bound grids from
    /// Browse, the two documents Insert works on, and the resulting family symbol that the code
    /// showing the form can read.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]

    public class MainForm : System.Windows.Forms.Form
    {
        // class members

        internal FamilySymbol familySymbols = null;
        BuiltInCategory[] bics = new BuiltInCategory[] { BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_DuctTerminal };
        /// <summary>
        /// Entries listed from the chosen ZIP. Insert joins its TempPath with a row's Module cell
        /// to reach that module's DWG, so Insert depends on Browse having run first.
        /// </summary>
        private FileDetailsList fileDetailList = null;
        private ModuleService moduleService = null;
        private PropertiesService propertiesService = null;
        /// <summary>
        /// Holds the most recently created connector extrusion; each pass of the connection loop
        /// overwrites it after adding it to the list.
        /// </summary>
        private Extrusion extrusion = null;
        /// <summary>
        /// Creation factory of the family document, taken once the template is open in Insert.
        /// </summary>
        private Autodesk.Revit.Creation.FamilyItemFactory familyCreate;
        double flow = 547;
        UIApplication uIApplication;
        /// <summary>
        /// This class commits this transaction but never assigns it, so it must already hold a
        /// started transaction when Insert finishes loading a family.
        /// </summary>
        public Transaction transcationMain { get; set; }
        CombinableElementArray m_combineElements;

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MainForm()
        {
            // This constructor skips updateLanguageinForm and leaves uIApplication null, so
            // captions keep their designer text and Insert needs the other constructor.
            InitializeComponent();
            // The data source and selection are set before the change handler is attached, so
            // filling the combo does not fire CmbLanguage_SelectedIndexChanged and rewrite the
            // stored language.
            CmbLanguage.DataSource = Helper.AllLanguages;
            CmbLanguage.SelectedItem = Helper.CurrentLanguage;
            CmbLanguage.SelectedIndexChanged += CmbLanguage_SelectedIndexChanged;
            moduleService = new ModuleService();
            propertiesService = new PropertiesService();
        }

        /// <summary>
        /// It will set label and text of form elements according to language selected
        /// </summary>
        private void updateLanguageinForm()
        {
            label1.Text = Helper.CurrentLanguage.Language;
            BtnBrowse.Text = Helper.CurrentLanguage.Browse;
            groupBox1.Text = Helper.CurrentLanguage.Module;
            groupBox3.Text = Helper.CurrentLanguage.Properties;
            button1.Text = Helper.CurrentLanguage.Insert;
            button2.Text = Helper.CurrentLanguage.Cancel;
            // Indexes follow the designer column order: GridModule column 0 is the check box and 1
            // and 2 are type and name, while the properties grid holds description, value and
            // units at 0 to 2.
            GridModule.Columns[1].HeaderText = Helper.CurrentLanguage.Moduletype;
            GridModule.Columns[2].HeaderText = Helper.CurrentLanguage.ModuleName;
            GridProperties.Columns[0].HeaderText = Helper.CurrentLanguage.Description;
            GridProperties.Columns[1].HeaderText = Helper.CurrentLanguage.Value;
            GridProperties.Columns[2].HeaderText = Helper.CurrentLanguage.Units;
        }

        /// <summary>
        /// Constructor with UIApplication
        /// </summary>
        /// <param name="uIApplication"></param>
        public MainForm(UIApplication uIApplication)
        {
            InitializeComponent();
            // Captions are applied right after the controls are built, so the form opens in the
            // current language instead of the designer's English text.
            updateLanguageinForm();
            CmbLanguage.DataSource = Helper.AllLanguages;
            CmbLanguage.SelectedItem = Helper.CurrentLanguage;
            CmbLanguage.SelectedIndexChanged += CmbLanguage_SelectedIndexChanged;
            moduleService = new ModuleService();
            propertiesService = new PropertiesService();
            // Insert reads the active document and the application's geometry factory through this
            // field.
            this.uIApplication = uIApplication;
        }

        #endregion

        #region event

        /// <summary>
        /// Let the user choose a ZIP file and load its modules
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialogZip = new OpenFileDialog();
            openFileDialogZip.Multiselect = false;
            // Only one .zip can be picked; on any other dialog result nothing on the form changes.
            openFileDialogZip.Filter = "ZIP files|*.zip";
            DialogResult dialogResultSelected = openFileDialogZip.ShowDialog();
            if (dialogResultSelected == DialogResult.OK)
            {
                // Select the XML file first and then show the model. 
                ZipService zipService = new ZipService();
                // The returned list carries the package entries plus TempPath, which Insert later
                // combines with a module name to find its DWG.
                fileDetailList = zipService.GetFileList(openFileDialogZip.FileName);
                comboBox1.DisplayMember = "Text";
                comboBox1.ValueMember = "Value";
                // Each XML entry becomes a combo item that shows its file name and carries its
                // full path as the value; Insert and the property lookups read that path through
                // comboBox1.SelectedValue.
                IList<ComboBoxElements> xmlComboBoxDataSources = fileDetailList.Where(m => m.isXML).Select(m => new ComboBoxElements { Text = m.fileName, Value = m.filePath }).ToList();

                comboBox1.DataSource = xmlComboBoxDataSources;
                if (moduleService != null)
                {
                    moduleService.Clear();
                    // Only the first XML entry is checked and loaded. When there is none, or its
                    // version check fails, a broken rule is recorded and shown, and the grids keep
                    // their previous content.
                    if (xmlComboBoxDataSources.Count == 0)
                    {
                        moduleService.addBrokenRule(Helper.CurrentLanguage.xMLFileNotFound, Base.ErrorTypeEnums.IO);
                        MessageBox.Show(moduleService.getBrokenRulesMessagesWithEnter());
                    }
                    else if (!moduleService.checkForXMLVersion(xmlComboBoxDataSources.First().Value))
                    {
                        moduleService.addBrokenRule(Helper.CurrentLanguage.xMLFileError, Base.ErrorTypeEnums.IO);
                        MessageBox.Show(moduleService.getBrokenRulesMessagesWithEnter());
                    }
                    else
                    {
                        // The module list and the first module's properties both come from the
                        // first XML path. Display calls pass false, while Insert passes true when
                        // it builds parameters.
                        GridModule.DataSource = moduleService.GetModuleList(xmlComboBoxDataSources.First().Value);
                        // A file without modules leaves both grids empty.
                        if (GridModule.Rows.Count > 0)
                            GridModule.Rows[0].Selected = true;
                        GridProperties.DataSource = GridModule.Rows.Count == 0 ? null : propertiesService.getProperties(xmlComboBoxDataSources.First().Value, GridModule.Rows[0].DataBoundItem as ModuleModel, false);
                        // The handler is attached only after both grids are bound, so binding the
                        // module list does not trigger a properties reload.
                        GridModule.SelectionChanged += GridModule_SelectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the selection of the XML file combo box is committed.
        /// </summary>
        /// <param name="sender"> Object</param>
        /// <param name="e">Event Argument</param>
        private void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (moduleService != null && propertiesService != null)
            {
            }
        }

        /// <summary>
        /// Get Document name
        /// </summary>
        public string s_docName { get; set; }

        /// <summary>
        /// Insert selected module into the model
        /// </summary>
        /// <param name="sender"> Object</param>
        /// <param name="e">Event Argument</param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Insert works on two documents: m_Doc_Main is the project open in Revit, and m_Doc is
            // the family built from the template, which is later saved and loaded back into
            // m_Doc_Main.
            m_Doc_Main = uIApplication.ActiveUIDocument.Document;
            List<ModuleModel> moduleModelSelectedList = new List<ModuleModel>();

            // The template must sit beside the add-in assembly under exactly this file name; if it
            // is missing, the open call fails before any transaction starts.
            string rftAdresss = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),"Mechanical Equipment.rft");
            m_Doc = m_Doc_Main.Application.OpenDocumentFile(rftAdresss);
            Transaction transaction = new Transaction(m_Doc, Base.EnumTransactionName.Newtransaction.ToString());

            // Every change to the family document below runs inside this transaction; the catch
            // block rolls it back and rethrows.
            transaction.Start();

            try
            {
                View view = null;
                // The first view the collector yields is used for the import, the bounding box and
                // the face geometry, so which view that is depends on the template.
                FilteredElementCollector viewCollector = new FilteredElementCollector(m_Doc).OfClass(typeof(View));

                foreach (View view2 in viewCollector)
                {

                    view = view2;
                    break;
                }
                BoundingBoxXYZ boundingBoxXYZ = new BoundingBoxXYZ();
                boundingBoxXYZ.Min = new XYZ(0, 0, 0);
                boundingBoxXYZ.Max = new XYZ(0, 0, 0);
                familyCreate = m_Doc.FamilyCreate;
                foreach (DataGridViewRow dataRow in GridModule.Rows)
                {
                    // Only rows with the check box ticked are imported, and the break below stops
                    // after the first one, so at most one module is placed even when several are
                    // checked.
                    if (Convert.ToBoolean(dataRow.Cells["SelectedCheck"].Value))
                    {
                        #region -- DWG Code
                        // The DWG is placed at the origin, oriented to the chosen view, and its
                        // units are read as meters.
                        DWGImportOptions dwgImportOptions = new DWGImportOptions();
                        dwgImportOptions.Placement = ImportPlacement.Origin;
                        dwgImportOptions.OrientToView = true;
                        dwgImportOptions.Unit = ImportUnit.Meter;
                        ElementId importDWGId = null;
                        string s_DWGFilePath = Path.Combine(fileDetailList.TempPath, dataRow.Cells["Module"].Value.ToString());
                        m_Doc.Import(s_DWGFilePath, dwgImportOptions, view, out importDWGId);
                        moduleModelSelectedList.Add(dataRow.DataBoundItem as ModuleModel);
                        Element dwgElement = m_Doc.GetElement(importDWGId);
                        // The box is read in the same view the DWG went into, and its Min.Z drives
                        // both the move below and every connector plane.
                        boundingBoxXYZ = dwgElement.get_BoundingBox(view);
                        // The import is unpinned for the move and pinned again afterwards, so it
                        // stays fixed in the family.
                        if (dwgElement.Pinned == true)
                        {
                            dwgElement.Pinned = false;
                        }

                        // Lifts the import so its lowest point sits at Z = 0: with Min.Z = -0.5
                        // the move is (0, 0, 0.5), and with Min.Z = 0.2 it is (0, 0, -0.2).
                        XYZ movement = new XYZ(0, 0, -boundingBoxXYZ.Min.Z);
                        ElementTransformUtils.MoveElement(m_Doc, importDWGId, movement);
                        dwgElement.Pinned = true;


                        break;
                        #endregion
                    }
                }
                // With nothing checked, the template is closed without saving and the form stays
                // open, so the user can tick a module and press Insert again.
                if (moduleModelSelectedList.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("No module selected to insert.");
                    transaction.RollBack();
                    m_Doc.Close(false);
                    return;
                }
                //Create a family

                List<Tuple<Extrusion, Model.connection>> exstrusionList = new List<Tuple<Extrusion, Model.connection>>();

                Autodesk.Revit.Creation.Application documentCreate = m_Doc.Application.Create;
                if (moduleModelSelectedList.Count >= 1)
                {
                    foreach (var module in moduleModelSelectedList)
                    {
                        #region --Extrusion
                        // Each connection of the module gets its own small extrusion, paired with
                        // its connection data so the connector loop below can size and type it.
                        foreach (Model.connection connection in module.con)
                        {
                            CurveArrArray profileCurveArrayArray = documentCreate.NewCurveArrArray();
                            CurveArray profileCurveArray1 = documentCreate.NewCurveArray();
                            // The plane's origin is the insertion point shifted by the same Z
                            // offset as the DWG: with Min.Z = -0.5, the point (1, 2, 0) becomes
                            // (1, 2, 0.5). Its normal is the connection direction, except that a
                            // rectangular connection pointing straight up (Z = 1) gets (0, 0, -1).
                            Plane plane1 = new Plane(((connection.directionalVector.Z == 1) && (connection.ConnectorGeometryType == Base.EnumConnectorGeometryType.Rectangle)) ? new XYZ(0, 0, -1) : connection.directionalVector, connection.insertionPointVector + new XYZ(0, 0, -boundingBoxXYZ.Min.Z));

                            // Both kinds of profile are drawn as a full circle of radius 0.1 in
                            // that plane; the connector's real profile type is set later from
                            // ConnectorGeometryType.
                            if (connection.ConnectorGeometryType == Base.EnumConnectorGeometryType.Rectangle || connection.ConnectorGeometryType == Base.EnumConnectorGeometryType.Circle)
                            {
                                profileCurveArray1.Append(Arc.Create(plane1, 0.1, 0, 2 * Math.PI));
                            }
                            else
                            {
                                profileCurveArray1.Append(Arc.Create(plane1, 0.1, 0, 2 * Math.PI));
                            }
                            profileCurveArrayArray.Append(profileCurveArray1);

                            // The circle is extruded 0.1 along the plane normal on a sketch plane
                            // built from the same plane; the first argument false makes it a void
                            // form.
                            extrusion = familyCreate.NewExtrusion(false, profileCurveArrayArray, SketchPlane.Create(m_Doc, plane1), 0.1);

                            extrusion.Pinned = true;

                            exstrusionList.Add(new Tuple<Extrusion, Model.connection>(extrusion, connection));
                        }

                        #endregion
                    }
                    #region -- Create DuctConnectors

                    Options geometryOptions = uIApplication.Application.Create.NewGeometryOptions();
                    geometryOptions.View = view;
                    geometryOptions.ComputeReferences = true;

                    foreach (Tuple<Extrusion, Model.connection> exstrusionitem in exstrusionList)
                    {
                        // The flat faces of an extruded circle are its two end caps. Index 1 is
                        // used normally, and index 0 for the upward rectangular case, which
                        // matches the flipped normal chosen above. With fewer than two faces the
                        // indexing throws and the catch rolls everything back.
                        List<PlanarFace> pfList = GetPlanarFaces(exstrusionitem.Item1, uIApplication.Application, m_Doc, view);
                        Parameter para = null;


                        // ConnectorsService maps the XML geometry kind and connection type onto
                        // Revit's profile and duct system values.
                        ConnectorProfileType connectorProfileType = ConnectorsService.GetConnectorProfileType(exstrusionitem.Item2.ConnectorGeometryType);
                        DuctSystemType ductSystemType = ConnectorsService.GetDuctSystemType(exstrusionitem.Item2.connectorsType);
                        Reference reference = pfList[1].Reference;

                        if (exstrusionitem.Item2.directionalVector.Z == 1 && exstrusionitem.Item2.ConnectorGeometryType == Base.EnumConnectorGeometryType.Rectangle)
                        {
                            reference = pfList[0].Reference;
                        }


                        ConnectorElement ductConnector = ConnectorElement.CreateDuctConnector(m_Doc, ductSystemType, connectorProfileType, reference);

                        // Duct connector params

                        if (connectorProfileType == ConnectorProfileType.Rectangular)
                        {
                            // A rectangular connector gets two dimension parameters from Height
                            // and width, while a round one gets only Height; these parameters are
                            // addressed by numeric built-in ids.
                            para = ductConnector.get_Parameter((BuiltInParameter)(-1133404));
                            para.Set(exstrusionitem.Item2.Height);

                            para = ductConnector.get_Parameter((BuiltInParameter)(-1133403));
                            para.Set(exstrusionitem.Item2.width);

                        }
                        else if (connectorProfileType == ConnectorProfileType.Round)
                        {
                            para = ductConnector.get_Parameter((BuiltInParameter)(-1133415));
                            para.Set(exstrusionitem.Item2.Height);

                        }

                        // This parameter receives 2 for supply and exhaust air and 1 for every
                        // other system type.
                        para = ductConnector.get_Parameter((BuiltInParameter)(-1140219));

                        if (ductSystemType == DuctSystemType.ExhaustAir || ductSystemType == DuctSystemType.SupplyAir)
                        {
                            para.Set(2);
                        }
                        else
                        {
                            para.Set(1);
                        }

                        // Extra connector values come from the XML for the chosen module and this
                        // connection's id; the single imported module is the first in the list.
                        List<PropertiesModel> connectorParameters = propertiesService.getConnectionProperties(Convert.ToString(comboBox1.SelectedValue), moduleModelSelectedList.FirstOrDefault(), exstrusionitem.Item2.ConnectionId);
                        foreach (var connectorParameter in connectorParameters)
                        {
                            try
                            {
                                // Names are matched in upper case. When none matches,
                                // LookupParameter returns null and Set throws; the catch logs the
                                // name and moves on to the next value without aborting the insert.
                                para = ductConnector.LookupParameter(connectorParameter.parameterName.ToUpper());
                                para.Set(connectorParameter.value);
                            }
                            catch
                            {
                                Base.ErrorLog.logError("Parameter is not present in connector parameter list (parameter name - " + connectorParameter.parameterName.ToUpper(), Base.ErrorTypeEnums.File);
                            }

                        }

                    }


                    #endregion
                }
                // Family-level properties are read with the flag set to true, and AddParameters
                // turns them into family parameters inside the same transaction.
                List<PropertiesModel> PropertyModelList = propertiesService.getProperties(Convert.ToString(comboBox1.SelectedValue), moduleModelSelectedList.FirstOrDefault(), true);
                AddParameters("", PropertyModelList);
                // Joins touching geometry in the family before the transaction is committed.
                m_Doc.AutoJoinElements();
                transaction.Commit();
            }
            catch (Exception)
            {
                // Any failure undoes the family changes, closes the form with Abort and passes the
                // exception on to the caller.
                transaction.RollBack();
                Close();
                DialogResult = DialogResult.Abort;
                throw;
            }


            #region -- Load the Family
            XMLService objXmlService = new XMLService();


            // The family name is read from the chosen XML and starts the saved file name.
            string familyName = objXmlService.getFamilyName(comboBox1.SelectedValue.ToString());
            Random randomNum = new Random();
            // The folder is "test" plus the digits of a random double: 0.5731 prints as "0.5731",
            // trimming zeros gives ".5731" and trimming the dot gives "5731", so the folder is
            // test5731. The file name adds a timestamp with seconds to the family name.
            string fileSavePath = Path.Combine(Path.GetTempPath(), "test" + (randomNum.NextDouble().ToString().Trim('0').Trim('.')), familyName + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".rfa");

            if (Directory.Exists(Path.GetDirectoryName(fileSavePath)))
            {
                Directory.Delete(Path.GetDirectoryName(fileSavePath));
            }
            // The folder is created before SaveAs writes the family file into it.
            Directory.CreateDirectory(Path.GetDirectoryName(fileSavePath));

            if (File.Exists(fileSavePath))
                File.Delete(fileSavePath);
            m_Doc.SaveAs(fileSavePath);
            // LoadFamily reads the saved file into the project document, and FamilyLoadOptions is
            // consulted when a family of that name is already loaded.
            IFamilyLoadOptions loaderOption = new FamilyLoadOptions();
            Family family;
            m_Doc_Main.LoadFamily(fileSavePath, loaderOption, out family);
            // Only the first type of the loaded family is kept; with no types, familySymbols keeps
            // its earlier value, which is null on a first insert.
            foreach (var item in family.GetFamilySymbolIds())
            {
                familySymbols = m_Doc_Main.GetElement(item) as FamilySymbol;
                break;
            }
            #endregion

            // The host transaction is committed and the form closed with OK only when a type was
            // found; otherwise the form stays open.
            if (familySymbols != null)
            {
                transcationMain.Commit();
                Close();
                DialogResult = DialogResult.OK;
            }

        }
        public List<PlanarFace> GetPlanarFaces(Extrusion extrusion, Autodesk.Revit.ApplicationServices.Application application, Document m_Doc, View activeView)
        {
            // Collects every planar face of every solid in the extrusion's geometry as seen in
            // activeView. ComputeReferences must be on, because CreateDuctConnector attaches to
            // these faces' Reference values.
            Options geometryOptions = application.Create.NewGeometryOptions();
            geometryOptions.View = activeView;
            geometryOptions.ComputeReferences = true;
            List<PlanarFace> pfList = new List<PlanarFace>();

            // Get the Geometry for the extrusion
            GeometryElement geometryElement = extrusion.get_Geometry(geometryOptions);



            foreach (GeometryObject geometryObject in geometryElement)
            {
                Solid solid = geometryObject as Solid;

                // Geometry objects that are not solids, such as curves or instances, carry no
                // faces and are skipped.
                if (null == solid)
                {
                    continue;
                }


                // Get the Face(s) for solid
                foreach (Face face in solid.Faces)
                {
                    if (face is PlanarFace)
                    {
                        pfList.Add(face as PlanarFace);
                    }
                }
            }

            // Faces are listed in the order the geometry enumerates them, which is the order
            // Insert relies on when it picks index 0 or 1.
            return pfList;
        }
        private Autodesk.Revit.DB.PlanarFace GetConnectors(Extrusion ext)
        {
            // Walks the extrusion's solids in the family document's active view and returns the
            // last planar face met, or null when there is none. References are not computed for
            // these faces.
            Options geometryOptions = uIApplication.Application.Create.NewGeometryOptions();
            geometryOptions.View = m_Doc.ActiveView;
            Autodesk.Revit.DB.PlanarFace pf = null;
            // Get the Geometry for the extrusion
            GeometryElement geometryElement = ext.get_Geometry(geometryOptions);
            foreach (GeometryObject geometryObject in geometryElement)
            {

                Solid solid = geometryObject as Solid;
                if (null == solid)
                {
                    continue;
                }

                // Get the Face(s) for solid
                foreach (Face face in solid.Faces)
                {
                    if (face is PlanarFace)
                    {
                        pf = face as PlanarFace;
                    }
                }
            }

            return pf;
        }

        private View GetView()
        {
            View viewUse = null;

            List<Element> lstView = new List<Element>();
            // collect all views and copy it to the list 
            //
            FilteredElementCollector collectors = new FilteredElementCollector(m_Doc);
            lstView.AddRange(collectors.OfClass(typeof(View)).ToElements());

            // perform a loop to find the "Ref. Level" floor plan view 
            //
            foreach (View view in lstView)
            {
                // Returns the first non-template floor plan named "Ref. Level", or null if there
                // is none; the name has to match exactly.
                if (!view.IsTemplate && view.ViewType == ViewType.FloorPlan && view.Name == "Ref. Level")
                {
                    viewUse = view;
                    break;
                }
            }
            return viewUse;
        }
        /// <summary>
        ///  Add parameter to the family
        /// </summary>
        /// <param name="DWGFileName"></param>
        private void AddParameters(string DWGFileName, List<PropertiesModel> propertyModelList)
        {
            // Builds the family's parameters in order: a new type named after the family, an
            // ImportTime text stamp, the two built-in identity parameters, then one parameter per
            // XML property.
            FamilyManager familyManager = m_Doc.FamilyManager;
            XMLService objXmlService = new XMLService();
            // Tracks every name already added, seeded with Manufacturer and Model, so an XML
            // property with one of those names is renamed instead of being added a second time.
            Dictionary<string, string> addedditionalParams = new Dictionary<string, string>();
            // NewType makes the created type current, so every Set call below writes its values
            // into this type.
            FamilyType familyType = familyManager.NewType(objXmlService.getFamilyName(comboBox1.SelectedValue.ToString()));
            string importTime = DateTime.Now.ToString("yyyy-MM-dd");
            FamilyParameter importTimeParameter = familyManager.AddParameter("ImportTime", BuiltInParameterGroup.INVALID, ParameterType.Text, false);
            familyManager.Set(importTimeParameter, importTime);

            // Manufacturer and Model are looked up rather than added, so the template must already
            // define both; Model receives the family name.
            FamilyParameter Manufacturer = familyManager.get_Parameter("Manufacturer");
            familyManager.Set(Manufacturer, "Contoso Air");
            addedditionalParams.Add("Manufacturer", "Contoso Air");

            FamilyParameter Model = familyManager.get_Parameter("Model");
            familyManager.Set(Model, objXmlService.getFamilyName(comboBox1.SelectedValue.ToString()));
            addedditionalParams.Add("Model", objXmlService.getFamilyName(comboBox1.SelectedValue.ToString()));


            //add the parameters from xml document
            foreach (PropertiesModel prameter in propertyModelList)
            {
                int count = 0;
                var trimmedString = Convert.ToString(prameter.parameterName).Trim().TrimStringTab();
                string uniqueParameterName = (trimmedString);
                // On a clash a counter is appended until the name is free: with Model taken, a
                // property called Model becomes Model1 and a second one Model2. The suffix is
                // appended to the untrimmed name.
                while (addedditionalParams.ContainsKey(uniqueParameterName))
                {
                    count++;
                    uniqueParameterName = Convert.ToString(prameter.parameterName) + count;
                }

                BuiltInParameterGroup group = BuiltInParameterGroup.INVALID;
                Autodesk.Revit.DB.ParameterType parameterType = Autodesk.Revit.DB.ParameterType.Text;
                try
                {
                    // Group names are upper-cased before parsing; an unknown or missing group
                    // falls back to INVALID.
                    group = (BuiltInParameterGroup)(Enum.Parse(typeof(BuiltInParameterGroup), prameter.parameterGroup.ToUpper()));


                }
                catch { group = BuiltInParameterGroup.INVALID; }

                try
                {
                    // Type names are parsed case-sensitively; anything unknown or missing becomes
                    // Text.
                    parameterType = (Autodesk.Revit.DB.ParameterType)(Enum.Parse(typeof(Autodesk.Revit.DB.ParameterType), prameter.parameterType));
                }
                catch { parameterType = Autodesk.Revit.DB.ParameterType.Text; }


                FamilyParameter parameterTemp = familyManager.AddParameter(uniqueParameterName, group, parameterType, prameter.isInstanceParameter);

                // The stored value joins value and units with a space, for example "12 mm". Only a
                // text parameter takes it as a string; any other type parses it as a user types it.
                // The dictionary keeps the value without units.
                string valueWithUnits = (Convert.ToString(prameter.value) + " " +prameter.Units).TrimStringTab();
                if (parameterType == Autodesk.Revit.DB.ParameterType.Text)
                    familyManager.Set(parameterTemp, valueWithUnits);
                else
                    familyManager.SetValueString(parameterTemp, valueWithUnits);
                // Add would throw on a duplicate key, which the renaming loop above rules out.
                addedditionalParams.Add(uniqueParameterName, Convert.ToString(prameter.value).TrimStringTab());


            }




        }

        public Autodesk.Revit.DB.Document m_Doc { get; set; }
        public Autodesk.Revit.DB.Document m_Doc_Main { get; set; }
        private void button2_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog without touching either document.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Event call when user change the module
        /// </summary>
        /// <param name="sender"> Object</param>
        /// <param name="e">Event Argument</param>
        private int curRow = -1;

        private void GridModule_SelectionChanged(object sender, EventArgs e)
        {
            // The properties grid reloads only when the current row index differs from curRow.
            // While a new module list is bound there is no current row, and nothing to reload.
            if (GridModule.CurrentRow != null && !(GridModule.CurrentRow.Index == curRow))
            {
                // Properties come from the XML path held in comboBox1 and from the module bound to
                // the current row.
                GridProperties.DataSource = propertiesService.getProperties(Convert.ToString(comboBox1.SelectedValue), GridModule.CurrentRow.DataBoundItem as ModuleModel, false);
            }
        }
        /// <summary>
        /// Event call to change the language 
        /// </summary>
        /// <param name="sender"> Object</param>
        /// <param name="e">Event Argument</param>
        private void CmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The combo is bound to language objects, so the selected item is cast back to
            // ILanguage.
            Helper.CurrentLanguage = CmbLanguage.SelectedItem as ILanguage;
            // Any language other than English is persisted as Swedish.
            if (Helper.CurrentLanguage.Name == EnumLanguage.English)
            {
                var lang = new Helper();

                lang.setLanguageToFile(EnumLanguage.English);
            }
            else
            {
                var lang = new Helper();

                lang.setLanguageToFile(EnumLanguage.Swedish);
            }
            // Captions are refreshed first, then the properties grid is reloaded so its text
            // follows the new language; with no module rows there is nothing to reload.
            updateLanguageinForm();
            if (GridModule != null)
                if (GridModule.Rows.Count > 0)
                    updatePropertiesGrid();
        }

        /// <summary>
        /// It will update properties grid for current module selected.
        /// </summary>
        private void updatePropertiesGrid()
        {
            // Reads properties for the current module row from the XML selected in comboBox1; the
            // caller checks that the grid has rows first.
            GridProperties.DataSource = propertiesService.getProperties(Convert.ToString(comboBox1.SelectedValue), GridModule.CurrentRow.DataBoundItem as ModuleModel, false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.CmbLanguage = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.BtnBrowse = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.GridModule = new System.Windows.Forms.DataGridView();
            this.SelectedCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ModuleType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Module = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xMLModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.GridProperties = new System.Windows.Forms.DataGridView();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Units = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridModule)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.CmbLanguage);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.BtnBrowse);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(689, 109);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(464, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Language";
            // 
            // CmbLanguage
            // 
            this.CmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbLanguage.FormattingEnabled = true;
            this.CmbLanguage.Location = new System.Drawing.Point(556, 12);
            this.CmbLanguage.Name = "CmbLanguage";
            this.CmbLanguage.Size = new System.Drawing.Size(121, 21);
            this.CmbLanguage.TabIndex = 9;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(19, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(173, 85);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // comboBox1
            // 
            this.comboBox1.Enabled = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(247, 74);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(320, 21);
            this.comboBox1.TabIndex = 7;
            this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
            // 
            // BtnBrowse
            // 
            this.BtnBrowse.Location = new System.Drawing.Point(573, 74);
            this.BtnBrowse.Name = "BtnBrowse";
            this.BtnBrowse.Size = new System.Drawing.Size(75, 23);
            this.BtnBrowse.TabIndex = 5;
            this.BtnBrowse.Text = "Browse";
            this.BtnBrowse.UseVisualStyleBackColor = true;
            this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.GridModule);
            this.groupBox1.Location = new System.Drawing.Point(19, 137);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(645, 237);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Module";
            // 
            // GridModule
            // 
            this.GridModule.AllowUserToAddRows = false;
            this.GridModule.AllowUserToDeleteRows = false;
            this.GridModule.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridModule.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectedCheck,
            this.ModuleType,
            this.Module,
            this.FilePath,
            this.xMLModel});
            this.GridModule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridModule.Location = new System.Drawing.Point(3, 16);
            this.GridModule.Name = "GridModule";
            this.GridModule.RowHeadersVisible = false;
            this.GridModule.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridModule.Size = new System.Drawing.Size(639, 218);
            this.GridModule.TabIndex = 0;
            // 
            // SelectedCheck
            // 
            this.SelectedCheck.DataPropertyName = "Selected";
            this.SelectedCheck.Frozen = true;
            this.SelectedCheck.HeaderText = "";
            this.SelectedCheck.Name = "SelectedCheck";
            this.SelectedCheck.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SelectedCheck.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.SelectedCheck.Width = 20;
            // 
            // ModuleType
            // 
            this.ModuleType.DataPropertyName = "ModuleType";
            this.ModuleType.HeaderText = "Module type";
            this.ModuleType.Name = "ModuleType";
            this.ModuleType.ReadOnly = true;
            this.ModuleType.Width = 200;
            // 
            // Module
            // 
            this.Module.DataPropertyName = "Module";
            this.Module.HeaderText = "Module";
            this.Module.Name = "Module";
            this.Module.ReadOnly = true;
            this.Module.Width = 415;
            // 
            // FilePath
            // 
            this.FilePath.DataPropertyName = "FilePath";
            this.FilePath.HeaderText = "FilePath";
            this.FilePath.Name = "FilePath";
            this.FilePath.ReadOnly = true;
            this.FilePath.Visible = false;
            // 
            // xMLModel
            // 
            this.xMLModel.DataPropertyName = "xMLModel";
            this.xMLModel.HeaderText = "xMLModel";
            this.xMLModel.Name = "xMLModel";
            this.xMLModel.ReadOnly = true;
            this.xMLModel.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(16, 401);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(308, 229);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "groupBox2";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.GridProperties);
            this.groupBox3.Location = new System.Drawing.Point(16, 401);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(648, 229);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Properties";
            // 
            // GridProperties
            // 
            this.GridProperties.AllowUserToAddRows = false;
            this.GridProperties.AllowUserToDeleteRows = false;
            this.GridProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridProperties.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Description,
            this.Value,
            this.Units});
            this.GridProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridProperties.Location = new System.Drawing.Point(3, 16);
            this.GridProperties.Name = "GridProperties";
            this.GridProperties.ReadOnly = true;
            this.GridProperties.RowHeadersVisible = false;
            this.GridProperties.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.GridProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridProperties.Size = new System.Drawing.Size(642, 210);
            this.GridProperties.TabIndex = 0;
            // 
            // Description
            // 
            this.Description.DataPropertyName = "description";
            this.Description.Frozen = true;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.Width = 300;
            // 
            // Value
            // 
            this.Value.DataPropertyName = "value";
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            this.Value.Width = 250;
            // 
            // Units
            // 
            this.Units.DataPropertyName = "units";
            this.Units.HeaderText = "Units";
            this.Units.Name = "Units";
            this.Units.ReadOnly = true;
            this.Units.Width = 150;
            // 
            // panel2
            // 
            this.panel2.Enabled = false;
            this.panel2.Location = new System.Drawing.Point(376, 149);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(282, 222);
            this.panel2.TabIndex = 4;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(508, 655);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "Insert";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(589, 655);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(689, 700);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel2);
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.Text = "Contoso Air Revit Plugin";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridModule)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridProperties)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Read-only grid of description, value and units for the selected module, bound by data
        /// property names.
        /// </summary>
        private System.Windows.Forms.DataGridView GridProperties;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button BtnBrowse;
        private System.Windows.Forms.DataGridView GridModule;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Disabled in the designer, so the user cannot switch XML files here; it serves to carry
        /// the chosen path as SelectedValue.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn Units;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Insert reads the SelectedCheck and Module columns by name through dataRow.Cells, so
        /// these column names must stay as they are.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectedCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn ModuleType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Module;
        private System.Windows.Forms.DataGridViewTextBoxColumn FilePath;
        private System.Windows.Forms.DataGridViewTextBoxColumn xMLModel;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Lists Helper.AllLanguages; its change handler stores the choice and reapplies captions.
        /// </summary>
        private System.Windows.Forms.ComboBox CmbLanguage;
    }
    #endregion

}
