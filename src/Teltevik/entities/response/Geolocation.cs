/*
 * Location data for a returned data item. Every coordinate and the date are kept as raw strings,
 * defaulting to empty.
 */
namespace Teltevik.entities.response
{
    public class Geolocation
    {
        public string Latitude = string.Empty;
        public string Longitude = string.Empty;
        public string Altitude = string.Empty;
        public string Heading = string.Empty;
        public string Accuracy = string.Empty;
        public string Date = string.Empty;
    }
}
