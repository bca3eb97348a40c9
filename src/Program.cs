using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitProject.Base;

namespace RevitProject
{
    /// <summary>
    /// The command the ribbon button runs: opens the main form on the active document.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Program : IExternalCommand
    {
        /// <summary>
        /// Starts the transaction the form commits, shows the form, and places the loaded family
        /// type when the form closes with OK; otherwise rolls the transaction back.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uIDocument = commandData.Application.ActiveUIDocument;
            Transaction transaction = new Transaction(uIDocument.Document, EnumTransactionName.transaction.ToString());
            transaction.Start();
            MainForm mainForm = new MainForm(commandData.Application);
            mainForm.transcationMain = transaction;
            if (mainForm.ShowDialog() == DialogResult.OK)
            {
                uIDocument.PromptForFamilyInstancePlacement(mainForm.familySymbols);
                return Result.Succeeded;
            }
            transaction.RollBack();
            return Result.Cancelled;
        }
    }
}
