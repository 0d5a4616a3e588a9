/*
 * Comment is a text item whose Create wraps the given value in a CDATA section before storing it.
 */
using System.Xml;

namespace Teltevik.entities.request
{
    public class Comment : TextItem
    {
        public void Create(string id, string label, bool readOnly, bool mandatory, string value)
        {
            Id = id;
            Label = label;
            ReadOnly = readOnly;
            Mandatory = mandatory;
            // The throwaway document only acts as a factory for the CDATA node, and TextItem keeps
            // just its string.
            var dummyXmlDocument = new XmlDocument();
            Value = dummyXmlDocument.CreateCDataSection(value);
        }
    }
}
