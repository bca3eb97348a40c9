// Stand-in for Revit, the host program: it does Revit's part for the add-in and no more. It reads
// the add-in manifest, starts the add-in, runs the ribbon button's command on a new, empty project
// document, prints what the document holds afterwards, and shuts the add-in down.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace RevitHost
{
    static class Host
    {
        [STAThread]
        static void Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            XElement addIn = XElement.Load(Path.Combine(folder, "RevitProject.addin")).Element("AddIn");
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, addIn.Element("Assembly").Value));
            IExternalApplication application = (IExternalApplication)assembly.CreateInstance(addIn.Element("FullClassName").Value);
            UIControlledApplication controlledApplication = new UIControlledApplication();
            try
            {
                Console.WriteLine("Start-up: " + application.OnStartup(controlledApplication));
            }
            catch (Exception e)
            {
                Console.WriteLine("Start-up failed: " + e.GetType().Name + ": " + e.Message);
            }
            string commandClass = "RevitProject.Program";
            foreach (RibbonPanel panel in controlledApplication.Panels)
                foreach (RibbonItem item in panel.Items)
                {
                    Console.WriteLine("Registered: panel \"" + panel.Name + "\", button \"" + item.Name + "\" running " + item.ClassName);
                    commandClass = item.ClassName;
                }

            // A click on the button: the command runs on the active project document.
            RevitApplication revit = new RevitApplication();
            Document project = revit.NewProjectDocument();
            UIApplication uIApplication = new UIApplication(revit) { ActiveUIDocument = new UIDocument(project) };
            IExternalCommand command = (IExternalCommand)assembly.CreateInstance(commandClass);
            string message = "";
            Console.WriteLine("Command: " + command.Execute(new ExternalCommandData { Application = uIApplication }, ref message, new ElementSet()));
            foreach (Element element in project.Elements)
                Console.WriteLine("Project holds: " + element);
            Console.WriteLine("Shut-down: " + application.OnShutdown(controlledApplication));
        }
    }
}
