using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitProject.Service;

namespace RevitProject
{
    /// <summary>
    /// Registers the ribbon button when Revit starts; shutdown needs no cleanup.
    /// </summary>
    public class Program1 : IExternalApplication
    {
        static string AddInPath = typeof(Program1).Assembly.Location;
        static string ButtonIconsFolder = Path.GetDirectoryName(AddInPath);

        /// <summary>
        /// Any failure, such as a missing icon file beside the assembly, is caught and reported to
        /// Revit as a failed startup.
        /// </summary>
        public Result OnStartup(UIControlledApplication application)
        {
            try
            {
                String tabName = "Ventaro";
                // Despite the variable name, this string is the panel title on the Add-Ins tab.
                RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName);
                // The last argument is the full name of the command class run on click, looked up
                // in this assembly.
                PushButton pushbutton1 = ribbonPanel.AddItem(new PushButtonData("Ventaro Revit Plugin", "Ventaro Revit Plugin", AddInPath, "RevitProject.Program")) as PushButton;
                pushbutton1.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, "CreateWall.jpg"), UriKind.Absolute));
                pushbutton1.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, "CreateWall-S.jpg"), UriKind.Absolute));
                pushbutton1.ToolTip = "Ventaro Revit Plugin";
                pushbutton1.ToolTipImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, "CreateWallTooltip.jpg"), UriKind.Absolute));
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
