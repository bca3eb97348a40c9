namespace RevitProject.Model
{
    /// <summary>
    /// Model class holding one attribute of an xml node.
    /// </summary>
    internal class XMLAttributeModel
    {
        /// <summary>
        /// Local name of the attribute.
        /// </summary>
        public string attributeName { get; set; }

        /// <summary>
        /// Value of the attribute.
        /// </summary>
        public string attributeValue { get; set; }
    }
}
