// Stand-in for Revit's UI API (Autodesk.Revit.UI): Revit cannot run here. Only the types and
// members that the add-in calls, and what a host needs to hand them in.
using System.Collections.Generic;
using System.Windows.Media;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ElementSet { }

    /// <summary>What an add-in gets at start-up: the ribbon to put its panels on.</summary>
    public class UIControlledApplication
    {
        /// <summary>Stand-in only: the panels made so far, for a host to show.</summary>
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            RibbonPanel panel = new RibbonPanel { Name = panelName };
            Panels.Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        public string Name { get; internal set; }

        /// <summary>Stand-in only: the items on the panel.</summary>
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            RibbonItem item = itemData.Create();
            Items.Add(item);
            return item;
        }
    }

    public abstract class RibbonItemData
    {
        internal abstract RibbonItem Create();
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name;
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyName { get; }
        public string ClassName { get; }

        internal override RibbonItem Create() { return new PushButton { Name = Name, ClassName = ClassName }; }
    }

    public class RibbonItem
    {
        public string Name { get; internal set; }
        public string ToolTip { get; set; }

        /// <summary>The command class that a click runs.</summary>
        public string ClassName { get; internal set; }
    }

    public class PushButton : RibbonItem
    {
        public ImageSource LargeImage { get; set; }
        public ImageSource Image { get; set; }
        public ImageSource ToolTipImage { get; set; }
    }

    /// <summary>What a command gets when it runs: the application with its active document.</summary>
    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application) { Application = application; }
        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }

        /// <summary>Places one instance of the type, as a user's click in the view would, in a transaction of its own.</summary>
        public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol)
        {
            Transaction transaction = new Transaction(Document, "Place");
            transaction.Start();
            Document.Add(new FamilyInstance { Symbol = familySymbol });
            transaction.Commit();
        }
    }
}
