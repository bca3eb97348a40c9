namespace RevitProject.Model
{
    /// <summary>
    /// Item of a combo box: the text shown and the value behind it.
    /// </summary>
    internal class ComboBoxElements
    {
        /// <summary>
        /// Text shown in the combo box.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Value of the item.
        /// </summary>
        public string Value { get; set; }
    }
}
