/*
 * Drives the main form through Browse as a user would, with no Revit application behind it. It
 * checks what the XML combo box and the module and property grids show after one product ZIP,
 * after a second ZIP and after ZIPs that fail. Each test starts from a fresh per-user folder, so
 * no stored language carries over from an earlier test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Xunit;
using static RevitProject.Tests.Support;

namespace RevitProject.Tests
{
    public class BrowseTests
    {
        public BrowseTests()
        {
            FreshUserFolder();
        }

        [Fact]
        public void Browse_ListsModulesAndShowsTheSelectedModulesVisibleParameters()
        {
            using (MainForm form = Browse(new MainForm((UIApplication)null), ProductZip()))
            {
                Assert.Equal(new[] { "product.XML" }, Field<ComboBox>(form, "comboBox1").Items.Cast<object>().Select(m => Field<ComboBox>(form, "comboBox1").GetItemText(m)));
                // Module type 0 is listed as Unit and type 3 as Component. The tick box is the
                // first visible cell, and Rows shows only three of the grid's five columns.
                Assert.Equal(new[] { "False|Unit|unit.dxf", "False|Component|comp.dxf" }, Rows(Grid(form, "GridModule")));
                Assert.Equal(5, Grid(form, "GridModule").Columns.Count);
                // Only the first module's visible parameter appears, labelled with its svtext. The
                // parameter with visible="0" is left out.
                Assert.Equal(new[] { "Luftflöde|547|l/s" }, Rows(Grid(form, "GridProperties")));

                // Moving the current cell to the second row switches the property grid to that
                // module's parameters.
                Grid(form, "GridModule").CurrentCell = Grid(form, "GridModule").Rows[1].Cells[1];
                Assert.Equal(new[] { "Vikt|40|kg" }, Rows(Grid(form, "GridProperties")));
            }
        }

        [Fact]
        public void BrowsingAgain_ListsOnlyTheNewFilesModules()
        {
            using (MainForm form = Browse(new MainForm((UIApplication)null), ProductZip()))
            {
                // The second ZIP's modules replace the first ZIP's rows rather than being added to
                // them.
                Browse(form, ProductZip(ProductXml.Replace("comp.dxf", "other.dxf")));
                Assert.Equal(new[] { "False|Unit|unit.dxf", "False|Component|other.dxf" }, Rows(Grid(form, "GridModule")));
            }
        }

        [Fact]
        public void Browse_ReportsAZipWithoutXmlAnotherVersionOrUnreadableXml()
        {
            List<string> messages = new List<string>();
            using (MainForm form = Browse(new MainForm((UIApplication)null), Zip("unit.dxf", Drawing), messages))
            {
                // Each Browse here answers the file dialog and then the error box. "1.10" is
                // refused even though it equals 1.1 as a decimal number. The next ZIP's missing
                // closing tag makes its XML unreadable.
                Browse(form, ProductZip(ProductXml.Replace("version=\"1.1\"", "version=\"1.10\"")), messages);
                Browse(form, ProductZip(ProductXml.Replace("</revit-xml>", "")), messages);
                Assert.Equal("XML file not found", messages[0]);
                Assert.Equal("File is not a valid import file.", messages[1]);
                Assert.Equal("File is not a valid import file.", messages[2]);
                Assert.Empty(Grid(form, "GridModule").Rows);
            }
        }
    }
}
