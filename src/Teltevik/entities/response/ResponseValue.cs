using System.Xml.Serialization;

namespace Teltevik.entities.response
{
    /// <summary>
    /// A value whose type is an XML attribute and whose text is the element body.
    /// </summary>
    public class ResponseValue
    {
        [XmlAttribute] public string type;
        [XmlText] public string value;
    }
}
