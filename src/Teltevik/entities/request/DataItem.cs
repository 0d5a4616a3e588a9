/*
 * Abstract base for every request data item, holding the id, label and mandatory flag. The
 * XmlInclude attributes let XmlSerializer write the four abstract subclasses and, through their
 * own includes, the concrete items.
 */
using System.Xml.Serialization;

namespace Teltevik.entities.request
{
    [XmlInclude(typeof(DigitItem))]
    [XmlInclude(typeof(TextItem))]
    [XmlInclude(typeof(ChoiceItem))]
    [XmlInclude(typeof(MultimediaItem))]
    public abstract class DataItem
    {
        /// <summary>
        /// Id and label default to empty strings rather than null.
        /// </summary>
        private string id = string.Empty;
        private string label = string.Empty;
        private bool mandatory;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        public bool Mandatory
        {
            get { return mandatory; }
            set { mandatory = value; }
        }
    }
}
