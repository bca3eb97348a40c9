using System.Collections.Generic;

namespace RevitProject.Model
{
    /// <summary>
    /// List of xml nodes.
    /// </summary>
    internal class XMLModelList : List<XMLModel>
    {
    }
}
