namespace NormeTo.Core
{
    /// <summary>
    /// Represents the item for the EmptyDataView
    /// </summary>
    public class EmptyDataViewItem
    {
        /// <summary>
        /// Gets or sets the text of the title
        /// </summary>
        public string TitleText { get; set; }

        /// <summary>
        /// Gets or sets the text of the description
        /// </summary>
        public string DescriptionText { get; set; }
    }
}
