/*
 * Declares an empty class whose only constructor does nothing.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

using RevitProject.Service;
using RevitProject.Model;
using RevitProject.Language;

namespace RevitProject
{
    class test
    {
        public test()
        {
        }
    }
}
