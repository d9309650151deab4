/*
 * Holds a name and content string as a ViewItem, set directly through the properties or built from
 * an InfoText whose content first passes through ReplaceNewlinesByBRTags.
 */
namespace NormeTo.Core
{
    public class LegalViewItem : ViewItem
    {
        // Instance members
        private string _name;
        private string _content;


        // Constructors

        public LegalViewItem()
        {
        }

        public LegalViewItem(InfoText infoText, string title)
        {
            Name = title;
            // Only this constructor converts the text; a value later assigned to Content is stored
            // unchanged.
            Content = infoText.Content.ReplaceNewlinesByBRTags();
        }


        // Properties

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }
    }
}
