/*
 * Runs the ribbon command's Execute on a fresh empty project, with Run answering the main form
 * that Execute opens. Each test checks the result, the status of the form's transaction and what
 * the project holds. Cancel loads nothing, and Insert with no ticked module only shows a message.
 * Insert with one ticked module builds a family, saves it as an .rfa file whose text listing is
 * read back, and places one instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using static RevitProject.Tests.Support;

namespace RevitProject.Tests
{
    /// <summary>The ribbon command, run as the host runs it, with the form answered as a user would.</summary>
    public class CommandTests
    {
        readonly Document project;
        readonly ExternalCommandData commandData;
        /// <summary>
        /// Set while the form is open, so a test can read the status after Execute has returned.
        /// </summary>
        Transaction transaction;

        public CommandTests()
        {
            FreshUserFolder();
            Autodesk.Revit.ApplicationServices.Application revit = new Autodesk.Revit.ApplicationServices.Application();
            project = revit.NewProjectDocument();
            commandData = new ExternalCommandData { Application = new UIApplication(revit) { ActiveUIDocument = new UIDocument(project) } };
        }

        /// <summary>
        /// The main form is the first new form that Execute shows, so the single answer receives
        /// it. Its transcationMain field is kept before the user's action runs.
        /// </summary>
        Result Run(System.Action<MainForm> user)
        {
            Result result = Result.Failed;
            string message = "";
            WithDialogs(() => result = new Program().Execute(commandData, ref message, new ElementSet()), form =>
            {
                transaction = ((MainForm)form).transcationMain;
                user((MainForm)form);
            });
            return result;
        }

        [Fact]
        public void Cancel_RollsBackAndLoadsNothing()
        {
            Assert.Equal(Result.Cancelled, Run(form => Click(form, "button2")));
            Assert.Equal(TransactionStatus.RolledBack, transaction.GetStatus());
            Assert.Empty(project.Elements);
        }

        [Fact]
        public void InsertWithNoModuleTicked_SaysSoAndLoadsNothing()
        {
            List<string> messages = new List<string>();
            Assert.Equal(Result.Cancelled, Run(form =>
            {
                Browse(form, ProductZip());
                // Insert with nothing ticked opens a message box, which is read and closed. Cancel
                // then closes the form, so Execute returns.
                WithDialogs(() => Click(form, "button1"), ReadMessage(messages));
                Click(form, "button2");
            }));
            Assert.Equal(new[] { "No module selected to insert." }, messages);
            Assert.Empty(project.Elements);
        }

        [Fact]
        public void Insert_BuildsSavesLoadsAndPlacesTheTickedModulesFamily()
        {
            Assert.Equal(Result.Succeeded, Run(form =>
            {
                Browse(form, ProductZip());
                // Ticks only the first module, the one with unit.dxf and two connections.
                Grid(form, "GridModule").Rows[0].Cells["SelectedCheck"].Value = true;
                Click(form, "button1");
                Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
            }));
            Assert.Equal(TransactionStatus.Committed, transaction.GetStatus());
            Family family = project.Elements.OfType<Family>().Single();
            FamilyInstance instance = project.Elements.OfType<FamilyInstance>().Single();
            // The type name comes from the XML's air-handler-unit-term "AHU,Roof 1", with the
            // comma turned into a space.
            Assert.Equal("AHU Roof 1", instance.Symbol.Name);
            Assert.Same(family, instance.Symbol.Family);

            // Finds the saved family as the single existing "<family name>.rfa" among the temp
            // folders named test*, then reads it as text.
            string[] listing = File.ReadAllLines(Directory.GetDirectories(Path.GetTempPath(), "test*").Select(m => Path.Combine(m, family.Name + ".rfa")).Single(File.Exists));
            Assert.Contains(listing, m => m.StartsWith("ImportInstance") && m.EndsWith("unit.dxf box=(-1, -0.5, 0)-(1, 0.5, 1.5)"));
            Assert.Contains(listing, m => m.StartsWith("Extrusion") && m.EndsWith("origin=(0, 0.5, 1.3) normal=(0, 0, -1) depth=0.1"));
            string[] connectors = listing.Where(m => m.StartsWith("ConnectorElement")).ToArray();
            Assert.Equal(2, connectors.Length);
            // Connection 1 (Supply, Rectangle, 0.4 by 0.6) becomes a SupplyAir rectangular
            // connector on face 0 with its Flow of 547. Connection 2 (Extract, Circle, height
            // 0.25) becomes a ReturnAir round connector of size 0.25 on face 1 with its Pressure
            // of 80.
            Assert.Matches("system=SupplyAir profile=Rectangular on=\\d+/face0 CONNECTOR_HEIGHT=0.4 CONNECTOR_WIDTH=0.6 CONNECTOR_FLOW_DIRECTION=2 FLOW=547$", connectors[0]);
            Assert.Matches("system=ReturnAir profile=Round on=\\d+/face1 CONNECTOR_ROUND_SIZE=0.25 CONNECTOR_FLOW_DIRECTION=1 PRESSURE=80$", connectors[1]);
            Assert.Contains("Type: AHU Roof 1", listing);
            Assert.Contains("Parameter: ImportTime | INVALID | Text | instance False | " + System.DateTime.Now.ToString("yyyy-MM-dd"), listing);
            Assert.Contains("Parameter: Manufacturer | PG_IDENTITY_DATA | Text | instance False | Contoso Air", listing);
            Assert.Contains("Parameter: Model | PG_IDENTITY_DATA | Text | instance False | AHU Roof 1", listing);
            // The group attribute pg_mechanical_airflow is matched whatever its case, and
            // is-instance="0" gives a type parameter.
            Assert.Contains("Parameter: Flow | PG_MECHANICAL_AIRFLOW | HVACAirflow | instance False | 547 l/s", listing);
            // The hidden parameter also has the name Flow, so it is stored as Flow1. Its type
            // Bogus and group nogroup fall back to Text and INVALID.
            Assert.Contains("Parameter: Flow1 | INVALID | Text | instance True | 12 m", listing);
        }
    }
}
