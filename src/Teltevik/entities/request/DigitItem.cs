/*
 * Abstract base for Date, Time and Number, which keep their value as a string plus a read-only
 * flag. The XmlInclude attributes let XmlSerializer write those three subclasses.
 */
using System.Xml.Serialization;

namespace Teltevik.entities.request
{
    [XmlInclude(typeof(Date))]
    [XmlInclude(typeof(Time))]
    [XmlInclude(typeof(Number))]
    public abstract class DigitItem : DataItem
    {
        private string value = string.Empty;
        private bool readOnly;

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }
    }
}
