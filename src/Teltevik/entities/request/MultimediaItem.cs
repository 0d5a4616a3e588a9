/*
 * Abstract base for Picture, Movie and Audio, which carry a file name, raw bytes, a geolocation
 * flag and an int Multi. The XmlInclude attributes let XmlSerializer write those three subclasses.
 */
using System.Xml.Serialization;

namespace Teltevik.entities.request
{
    [XmlInclude(typeof(Picture))]
    [XmlInclude(typeof(Movie))]
    [XmlInclude(typeof(Audio))]
    public abstract class MultimediaItem : DataItem
    {
        private string name = string.Empty;
        /// <summary>
        /// Starts as an empty array. XmlSerializer writes a byte array as base64 text.
        /// </summary>
        private byte[] value = new byte[0];
        /// <summary>
        /// None of the Create methods of Picture, Movie or Audio set this, so it stays 0 unless
        /// assigned directly.
        /// </summary>
        private int multi;
        private bool geolocationEnabled;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public byte[] Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public int Multi
        {
            get { return multi; }
            set { multi = value; }
        }

        public bool GeolocationEnabled
        {
            get { return geolocationEnabled; }
            set { geolocationEnabled = value; }
        }
    }
}
