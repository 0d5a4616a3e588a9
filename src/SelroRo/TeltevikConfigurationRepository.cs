/*
 * Holds the settings loaded from the database and turns them into request URLs.
 */
namespace SelroRo
{
    public class TeltevikConfigurationRepository
    {
        public bool multiApprovalEnabled { get; set; }
        public bool geolocationEnabled { get; set; }
        public bool fastNavigationEnabled { get; set; }
        public bool locEditEnabled { get; set; }
        public string baseUrl { get; set; }
        public string teltevikServer { get; set; }
        public string token { get; set; }
        public string protocol { get; set; }

        /// <summary>
        /// Replaces every "#" in baseUrl with teltevikServer, then appends the query with the
        /// values inserted as given. A non-empty ext_id adds a "/ext_id" segment first. baseUrl
        /// must not be null.
        /// </summary>
        public string GetUrl(string ext_id, string site_id)
        {
            if (string.IsNullOrEmpty(ext_id))
            {
                return baseUrl.Replace("#", teltevikServer) 
                    + string.Format("?token={0}&protocol={1}&site_id={2}", this.token, this.protocol, site_id);
            }
            else
            {
                return baseUrl.Replace("#", teltevikServer) 
                    + string.Format("/{0}?token={1}&protocol={2}&site_id={3}", ext_id, this.token, this.protocol, site_id);
            }
        }
    }
}
