/*
 * One returned check. The unit id, worker and date are XML attributes, and each ElementList entry
 * is a repeated element with no wrapper.
 */
using System.Xml.Serialization;

namespace Teltevik.entities.response
{
    public class Check
    {
        [XmlAttribute] public string unit_id = string.Empty;
        [XmlAttribute] public string worker = string.Empty;
        [XmlAttribute] public string date = string.Empty;
        [XmlElement] public ElementList[] ElementList = new ElementList[0];
    }
}
