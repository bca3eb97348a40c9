/*
 * Checks that the form opens in the stored language, which with a fresh user folder shows the
 * svtext labels. Picking the first of all languages relabels the buttons, label and grid headers
 * and switches parameter labels to engtext. The choice is also stored: after the cached language
 * is forgotten, a new form reads it back.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;
using RevitProject.Language;
using Xunit;
using static RevitProject.Tests.Support;

namespace RevitProject.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void Form_OpensInTheStoredLanguage_AndTheLanguageBoxRelabelsAndStoresIt()
        {
            FreshUserFolder();
            using (MainForm form = Browse(new MainForm((UIApplication)null), ProductZip()))
            {
                Assert.Equal("Välj språk", Field<Label>(form, "label1").Text);
                Assert.Equal(new[] { "Luftflöde|547|l/s" }, Rows(Grid(form, "GridProperties")));

                Field<ComboBox>(form, "CmbLanguage").SelectedItem = Helper.AllLanguages[0];

                Assert.Equal("Select Language", Field<Label>(form, "label1").Text);
                Assert.Equal("Insert", Field<Button>(form, "button1").Text);
                Assert.Equal("Module type", Grid(form, "GridModule").Columns[1].HeaderText);
                Assert.Equal("Units", Grid(form, "GridProperties").Columns[2].HeaderText);
                Assert.Equal(new[] { "Airflow|547|l/s" }, Rows(Grid(form, "GridProperties")));
            }
            ForgetLanguage();
            using (MainForm reopened = new MainForm((UIApplication)null))
                Assert.Equal("Browse", Field<Button>(reopened, "BtnBrowse").Text);
        }
    }
}
