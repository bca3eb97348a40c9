// Stand-in for Revit's API (Autodesk.Revit.DB elements and family parameters): Revit cannot run
// here. Only the types and members that the add-in calls, doing plain work.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public override string ToString() { return IntegerValue.ToString(); }
    }

    /// <summary>An element of a document, with parameters that are made on first use.</summary>
    public class Element
    {
        readonly List<Parameter> parameters = new List<Parameter>();
        bool pinned;

        public ElementId Id { get; internal set; }
        public Document Document { get; internal set; }
        public string Name { get; set; }

        public bool Pinned
        {
            get { return pinned; }
            set { Document.CheckModifiable(); pinned = value; }
        }

        public virtual BoundingBoxXYZ get_BoundingBox(View view) { return null; }

        public virtual GeometryElement get_Geometry(Options options) { return new GeometryElement(new GeometryObject[0]); }

        public Parameter get_Parameter(BuiltInParameter parameterId) { return LookupParameter(parameterId.ToString()); }

        public Parameter LookupParameter(string name)
        {
            Parameter parameter = parameters.Find(m => m.Name == name);
            if (parameter == null)
                parameters.Add(parameter = new Parameter(this, name));
            return parameter;
        }

        internal virtual void Move(XYZ translation) { }

        /// <summary>One line of the family listing.</summary>
        public override string ToString()
        {
            return GetType().Name + " " + Id + (Name == null ? "" : " \"" + Name + "\"") + Details() + string.Concat(parameters.Select(m => " " + m));
        }

        protected virtual string Details() { return ""; }
    }

    public class Parameter
    {
        readonly Element element;

        internal Parameter(Element element, string name) { this.element = element; Name = name; }

        public string Name { get; }
        public object Value { get; private set; }

        public bool Set(double value) { return Store(value); }
        public bool Set(int value) { return Store(value); }
        public bool Set(string value) { return Store(value); }

        bool Store(object value)
        {
            element.Document.CheckModifiable();
            Value = value;
            return true;
        }

        public override string ToString() { return Name + "=" + Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture); }
    }

    public enum ViewType { FloorPlan }

    public class View : Element
    {
        public ViewType ViewType { get; internal set; }
        public bool IsTemplate { get; internal set; }
    }

    /// <summary>An imported drawing, with the box read from the file.</summary>
    public class ImportInstance : Element
    {
        readonly string file;
        BoundingBoxXYZ box;

        internal ImportInstance(string file, BoundingBoxXYZ box) { this.file = file; this.box = box; }

        public override BoundingBoxXYZ get_BoundingBox(View view) { return box; }

        internal override void Move(XYZ translation)
        {
            box = new BoundingBoxXYZ { Min = box.Min + translation, Max = box.Max + translation };
        }

        protected override string Details() { return " file=" + file + " box=" + box.Min + "-" + box.Max; }
    }

    public class SketchPlane : Element
    {
        public Plane Plane { get; private set; }

        public static SketchPlane Create(Document document, Plane plane)
        {
            return document.Add(new SketchPlane { Plane = plane });
        }
    }

    public class CombinableElementArray { }

    /// <summary>A solid extruded from a profile along its sketch plane's normal.</summary>
    public class Extrusion : Element
    {
        internal SketchPlane SketchPlane { get; set; }
        internal double Depth { get; set; }

        /// <summary>One solid with two planar faces: the start face (facing back) and the end face.</summary>
        public override GeometryElement get_Geometry(Options options)
        {
            Plane plane = SketchPlane.Plane;
            return new GeometryElement(new[] { new Solid(new List<Face>
            {
                new PlanarFace(plane.Origin, plane.Normal * -1, new Reference(Id, 0)),
                new PlanarFace(plane.Origin + plane.Normal * Depth, plane.Normal, new Reference(Id, 1))
            }) });
        }

        protected override string Details() { return " origin=" + SketchPlane.Plane.Origin + " normal=" + SketchPlane.Plane.Normal + " depth=" + Depth; }
    }

    public enum ConnectorProfileType { Round, Rectangular }

    public class ConnectorElement : Element
    {
        DuctSystemType systemType;
        ConnectorProfileType profileType;
        Reference host;

        public static ConnectorElement CreateDuctConnector(Document document, DuctSystemType systemType, ConnectorProfileType profileType, Reference planarFace)
        {
            return document.Add(new ConnectorElement { systemType = systemType, profileType = profileType, host = planarFace });
        }

        protected override string Details() { return " system=" + systemType + " profile=" + profileType + " on=" + host.ElementId + "/face" + host.FaceIndex; }
    }

    public class Family : Element
    {
        internal FamilySymbol Symbol { get; set; }

        public ISet<ElementId> GetFamilySymbolIds() { return new HashSet<ElementId> { Symbol.Id }; }
    }

    public class FamilySymbol : Element
    {
        public Family Family { get; internal set; }
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get; internal set; }

        protected override string Details() { return " of " + Symbol.Family.Name + " : " + Symbol.Name; }
    }

    public enum BuiltInCategory { OST_DuctFitting, OST_DuctTerminal }

    /// <summary>Connector parameters, named after what the add-in stores in them.</summary>
    public enum BuiltInParameter
    {
        CONNECTOR_HEIGHT = -1133404,
        CONNECTOR_WIDTH = -1133403,
        CONNECTOR_ROUND_SIZE = -1133415,
        CONNECTOR_FLOW_DIRECTION = -1140219
    }

    public enum BuiltInParameterGroup { INVALID, PG_GENERAL, PG_IDENTITY_DATA, PG_MECHANICAL, PG_MECHANICAL_AIRFLOW }

    public enum ParameterType { Text, Number, Length, HVACAirflow }

    public class FamilyType
    {
        internal FamilyType(string name) { Name = name; }
        public string Name { get; }
        internal Dictionary<string, string> Values { get; } = new Dictionary<string, string>();
    }

    public class FamilyParameter
    {
        internal string Name { get; set; }
        internal BuiltInParameterGroup Group { get; set; }
        internal ParameterType Type { get; set; }
        internal bool IsInstance { get; set; }
    }

    /// <summary>The family document's types and parameters; the template holds Manufacturer and Model.</summary>
    public class FamilyManager
    {
        internal const string TypeLine = "Type: ";
        readonly Document document;
        readonly List<FamilyParameter> parameters = new List<FamilyParameter>();
        readonly List<FamilyType> types = new List<FamilyType>();

        internal FamilyManager(Document document)
        {
            this.document = document;
            foreach (string name in new[] { "Manufacturer", "Model" })
                parameters.Add(new FamilyParameter { Name = name, Group = BuiltInParameterGroup.PG_IDENTITY_DATA, Type = ParameterType.Text });
        }

        public FamilyType CurrentType { get; private set; }

        public FamilyType NewType(string typeName)
        {
            document.CheckModifiable();
            types.Add(CurrentType = new FamilyType(typeName));
            return CurrentType;
        }

        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, ParameterType parameterType, bool isInstance)
        {
            document.CheckModifiable();
            if (get_Parameter(parameterName) != null)
                throw new ArgumentException("The family already has a parameter named " + parameterName + ".");
            FamilyParameter parameter = new FamilyParameter { Name = parameterName, Group = parameterGroup, Type = parameterType, IsInstance = isInstance };
            parameters.Add(parameter);
            return parameter;
        }

        public FamilyParameter get_Parameter(string name) { return parameters.Find(m => m.Name == name); }

        /// <summary>Sets a text parameter of the current type; any other parameter type refuses a string.</summary>
        public void Set(FamilyParameter familyParameter, string value)
        {
            if (familyParameter.Type != ParameterType.Text)
                throw new ArgumentException("The storage type of the parameter is not string.");
            Store(familyParameter, value);
        }

        /// <summary>Sets a number parameter of the current type from its text as a user types it: a number, then its unit.</summary>
        public void SetValueString(FamilyParameter familyParameter, string value)
        {
            double number;
            if (familyParameter.Type == ParameterType.Text || !double.TryParse(value.Trim().Split(' ')[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
                throw new ArgumentException("The value string is not valid for the parameter.");
            Store(familyParameter, value);
        }

        void Store(FamilyParameter familyParameter, string value)
        {
            document.CheckModifiable();
            if (CurrentType == null)
                throw new InvalidOperationException("The family has no current type.");
            CurrentType.Values[familyParameter.Name] = value;
        }

        internal void Describe(StringBuilder listing)
        {
            foreach (FamilyType type in types)
                listing.AppendLine(TypeLine + type.Name);
            foreach (FamilyParameter parameter in parameters)
            {
                string value = null;
                CurrentType?.Values.TryGetValue(parameter.Name, out value);
                listing.AppendLine("Parameter: " + parameter.Name + " | " + parameter.Group + " | " + parameter.Type + " | instance " + parameter.IsInstance + " | " + value);
            }
        }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType { SupplyAir, ReturnAir, ExhaustAir, OtherAir }
}
