using System.Xml;

namespace Teltevik.entities.request
{
    /// <summary>
    /// Text is a text item with a maximum length. Create wraps the value in a CDATA section, as
    /// Comment does.
    /// </summary>
    public class Text : TextItem
    {
        private int maxLength;

        public void Create(string id, string label, bool readOnly, bool mandatory, string value, int maxLength)
        {
            Id = id;
            Label = label;
            ReadOnly = readOnly;
            Mandatory = mandatory;
            // The throwaway document only builds the CDATA node, and TextItem's setter keeps just
            // its text.
            var dummyXmlDocument = new XmlDocument();
            Value = dummyXmlDocument.CreateCDataSection(value);
            // MaxLength is stored only. Nothing shown here checks the value against it.
            MaxLength = maxLength;
        }

        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }
    }
}
