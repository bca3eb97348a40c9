// Stand-in for Revit's API (Autodesk.Revit.ApplicationServices, .Creation and .Attributes): Revit
// cannot run here. Only the types and members that the add-in calls, doing plain work.
using System;
using System.IO;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    /// <summary>The running application: opens family templates and makes project documents.</summary>
    public class Application
    {
        public Application()
        {
            Create = new Creation.Application();
        }

        public Creation.Application Create { get; }

        /// <summary>Opens a family template as a family document with one floor plan, "Ref. Level".</summary>
        public Document OpenDocumentFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The document file does not exist.", fileName);
            Document document = new Document(this, true);
            document.Add(new View { Name = "Ref. Level", ViewType = ViewType.FloorPlan }, false);
            return document;
        }

        /// <summary>Stand-in only: a new, empty project document, for a host.</summary>
        public Document NewProjectDocument()
        {
            return new Document(this, false);
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public CurveArrArray NewCurveArrArray() { return new CurveArrArray(); }
        public CurveArray NewCurveArray() { return new CurveArray(); }
        public Options NewGeometryOptions() { return new Options(); }
    }

    /// <summary>Makes the elements of a family document.</summary>
    public class FamilyItemFactory
    {
        readonly Document document;

        internal FamilyItemFactory(Document document) { this.document = document; }

        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            return document.Add(new Extrusion { SketchPlane = sketchPlane, Depth = end });
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    public enum RegenerationOption { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
}
