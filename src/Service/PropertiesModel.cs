using System.Collections.Generic;
using System.Linq;

namespace RevitProject.Service
{
    /// <summary>
    /// Model Class which will represent the properties tab in the window.
    /// </summary>
    internal class PropertiesModel
    {
        /// <summary>
        /// Constructor which will initialize the valueItems list.
        /// </summary>
        public PropertiesModel()
        {
            // The value setter appends to this list, so it must exist before the first assignment.
            this.valueItems = new List<string>();
        }

        /// <summary>
        /// Description Property.
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// Value Property.
        /// </summary>
        public string value
        {
            // Setting value appends rather than replaces; assigning "400" then "600" reads back as
            // "400 600".
            get { return string.Join(" ", this.valueItems); }
            set { this.valueItems.Add(value); }
        }

        /// <summary>
        /// valueItem property. Will contain the list of string which will represent the value items.
        /// </summary>
        public List<string> valueItems { get; set; }

        /// <summary>
        /// Unit property.
        /// </summary>
        public string Units { get; set; }

        /// <summary>
        /// Visible property.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// EnglishText property.
        /// </summary>
        public string engtext { get; set; }

        /// <summary>
        /// SwedishText property.
        /// </summary>
        public string svText { get; set; }

        /// <summary>
        /// Parameter Name property.
        /// </summary>
        public string parameterName { get; set; }

        /// <summary>
        /// Parameter Type property.
        /// </summary>
        public string parameterType { get; set; }
        /// <summary>
        /// Parameter group property.
        /// </summary>
        public string parameterGroup { get; set; }

        /// <summary>
        /// True only when the is-instance attribute is exactly "1".
        /// </summary>
        public bool isInstanceParameter { get; set; }
    }
}
