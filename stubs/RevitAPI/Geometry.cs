// Stand-in for Revit's API (Autodesk.Revit.DB geometry): Revit cannot run here. Only the types
// and members that the add-in calls, doing plain work so that the add-in's code runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    /// <summary>A point or vector.</summary>
    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static XYZ operator +(XYZ a, XYZ b) { return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static XYZ operator *(XYZ a, double factor) { return new XYZ(a.X * factor, a.Y * factor, a.Z * factor); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z); }
    }

    /// <summary>An axis-aligned box.</summary>
    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    /// <summary>A plane through Origin, perpendicular to Normal.</summary>
    public class Plane
    {
        public Plane(XYZ normal, XYZ origin) { Normal = normal; Origin = origin; }
        public XYZ Normal { get; }
        public XYZ Origin { get; }
    }

    public abstract class GeometryObject { }

    public abstract class Curve : GeometryObject { }

    /// <summary>A circular arc on a plane.</summary>
    public class Arc : Curve
    {
        public Plane Plane { get; private set; }
        public double Radius { get; private set; }
        /// <summary>
        /// The stub ignores startAngle and endAngle and keeps only the plane and the radius, so the
        /// arc has no extent; Revit's Arc.Create builds the arc between the two angles.
        /// </summary>
        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle)
        {
            return new Arc { Plane = plane, Radius = radius };
        }
    }

    public class CurveArray
    {
        readonly List<Curve> curves = new List<Curve>();
        public void Append(Curve curve) { curves.Add(curve); }
    }

    public class CurveArrArray
    {
        readonly List<CurveArray> loops = new List<CurveArray>();
        public void Append(CurveArray curves) { loops.Add(curves); }
    }

    /// <summary>Points at one face of an element's geometry.</summary>
    public class Reference
    {
        public Reference(ElementId elementId, int faceIndex) { ElementId = elementId; FaceIndex = faceIndex; }
        public ElementId ElementId { get; }
        public int FaceIndex { get; }
    }

    public abstract class Face : GeometryObject
    {
        public Reference Reference { get; protected set; }
    }

    public class PlanarFace : Face
    {
        public PlanarFace(XYZ origin, XYZ faceNormal, Reference reference) { Origin = origin; FaceNormal = faceNormal; Reference = reference; }
        public XYZ Origin { get; }
        public XYZ FaceNormal { get; }
    }

    public class Solid : GeometryObject
    {
        public Solid(IList<Face> faces) { Faces = faces; }
        public IList<Face> Faces { get; }
    }

    public class GeometryElement : IEnumerable<GeometryObject>
    {
        readonly List<GeometryObject> objects;
        public GeometryElement(IEnumerable<GeometryObject> objects) { this.objects = new List<GeometryObject>(objects); }
        public IEnumerator<GeometryObject> GetEnumerator() { return objects.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Options for reading an element's geometry.</summary>
    public class Options
    {
        public View View { get; set; }
        public bool ComputeReferences { get; set; }
    }
}
