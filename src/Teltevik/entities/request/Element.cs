/*
 * Abstract base of the request layout tree. Main, GroupElement and DataElement share an id, label,
 * description and display order. The XmlInclude attributes let XmlSerializer write whichever
 * subclass sits in an Element-typed slot, such as GroupElement.ElementList.
 */
using System.Xml.Serialization;

namespace Teltevik.entities.request
{
    [XmlInclude(typeof(Main))]
    [XmlInclude(typeof(GroupElement))]
    [XmlInclude(typeof(DataElement))]
    public abstract class Element
    {
        private string id = string.Empty;
        private string label = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// Stays zero unless Create or the setter assigns it.
        /// </summary>
        private int displayOrder;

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

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int DisplayOrder
        {
            get { return displayOrder; }
            set { displayOrder = value; }
        }
    }
}
