/*
 * A returned data item with a type attribute, Id, Value and URL. Geolocation stays null when
 * absent.
 */
using System.Xml.Serialization;

namespace Teltevik.entities.response
{
    public class DataItem
    {
        public Geolocation Geolocation;
        [XmlAttribute] public string type;
        public string Id = string.Empty;
        public string Value = string.Empty;
        public string URL = string.Empty;
    }
}
