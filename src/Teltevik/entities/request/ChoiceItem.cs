/*
 * Abstract base for choice items. The XmlInclude attributes let XmlSerializer write a SingleSelect
 * or MultiCheckbox wherever a ChoiceItem is declared.
 */
using System.Xml.Serialization;

namespace Teltevik.entities.request
{
    [XmlInclude(typeof(SingleSelect))]
    [XmlInclude(typeof(MultiCheckbox))]
    public abstract class ChoiceItem : DataItem
    {
        /// <summary>
        /// Starts as an empty array, so the list is non-null until something assigns it.
        /// </summary>
        private KeyValuePair[] keyValuePairList = new KeyValuePair[0];

        public KeyValuePair[] KeyValuePairList
        {
            get { return keyValuePairList; }
            set { keyValuePairList = value; }
        }
    }
}
