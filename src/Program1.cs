/*
 * When Revit starts the add-in, adds a panel named "Ventaro" to the ribbon with one push button
 * whose command class is named in full within this assembly. The button's large, small and tooltip
 * images are read from image files in the same folder as the assembly, and shutdown has nothing to
 * release.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitProject.Service;

namespace RevitProject
{
    public class Program1 : IExternalApplication
    {
        /// <summary>
        /// The assembly's own file path; it serves both as the assembly Revit loads the button's
        /// command from and as the base for finding the icon files.
        /// </summary>
        static string AddInPath = typeof(Program1).Assembly.Location;
        static string ButtonIconsFolder = Path.GetDirectoryName(AddInPath);

        public Result OnStartup(UIControlledApplication application)
        {
            try
            {
                String panelName = "Ventaro";
                RibbonPanel ribbonPanel = application.CreateRibbonPanel(panelName);
                // PushButtonData takes the internal name, the button text, the assembly path and
                // the full class name that Revit runs when the button is clicked.
                PushButton pushButton = ribbonPanel.AddItem(new PushButtonData("Ventaro Revit Plugin", "Ventaro Revit Plugin", AddInPath, "RevitProject.Program")) as PushButton;
                pushButton.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, "CreateWall.jpg"), UriKind.Absolute));
                pushButton.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, "CreateWall-S.jpg"), UriKind.Absolute));
                pushButton.ToolTip = "Ventaro Revit Plugin";
                pushButton.ToolTipImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, "CreateWallTooltip.jpg"), UriKind.Absolute));
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }

        }
        

        public Result OnShutdown(UIControlledApplication a)
        {
            return Result.Succeeded;
        }
    }
}
