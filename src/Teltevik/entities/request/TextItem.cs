/*
 * Abstract base for Text and Comment. It keeps the value as a plain string but exposes it as an
 * XmlCDataSection, so XmlSerializer writes the text inside CDATA.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Teltevik.entities.request
{
    [XmlInclude(typeof(Text))]
    [XmlInclude(typeof(Comment))]
    public abstract class TextItem : DataItem
    {
        private string value = string.Empty;
        private bool readOnly;

        /// <summary>
        /// The getter builds a new CDATA node from the string on every read. The setter keeps only
        /// the node's text, and a null node throws.
        /// </summary>
        [XmlElement("Value")]
        public XmlCDataSection Value
        {
            get
            {
                var dummyXmlDocument = new XmlDocument();
                return dummyXmlDocument.CreateCDataSection(value);
            }
            set { this.value = value.Value; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }
    }
}
