/*
 * Audio is a multimedia data item. Its Create sets the inherited id, label, mandatory flag, file
 * name, raw bytes and geolocation flag in one call.
 */
namespace Teltevik.entities.request
{
    public class Audio : MultimediaItem
    {
        public void Create(string id, string label, bool mandatory, string name, byte[] value, bool geolocationEnabled)
        {
            Id = id;
            Label = label;
            Mandatory = mandatory;
            Name = name;
            Value = value;
            GeolocationEnabled = geolocationEnabled;
        }
    }
}
