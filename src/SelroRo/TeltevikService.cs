/*
 * Talks to the remote inspection server over HTTP with XML bodies. It posts a serialized
 * inspection, polls whether its answer is ready, downloads or deletes that answer, and fetches
 * files by URL. Inspection URLs come from the configuration's GetUrl, and all requests are built
 * by CreateRequest. The public methods catch every exception and report it through an out
 * parameter, returning null or false, so callers tell a negative answer from a failure by checking
 * that parameter. When debug files are enabled, the upload request, the responses and the file
 * errors are also written into the logs directory.
 */
namespace SelroRo
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Xml.Serialization;
    using System.Configuration;

    using Teltevik.entities.request;
    using Teltevik.entities.response;

    public class TeltevikService
    {
        private string logsDirectory;
        private bool writeDebugXmlFiles;
        private TeltevikConfigurationRepository conf;

        /// <summary>
        /// The writeDebugXmlFiles app setting must exist: a missing key makes Get return null and
        /// Equals throw, so construction fails. Only the exact text "true" turns the debug files
        /// on; "True" or "1" leave them off.
        /// </summary>
        public TeltevikService(TeltevikConfigurationRepository conf, string logsDirectory)
        {
            this.conf = conf;
            this.logsDirectory = logsDirectory;

            if (ConfigurationManager.AppSettings.Get("writeDebugXmlFiles").Equals("true"))
            {
                this.writeDebugXmlFiles = true;
            }
        }

        /// <summary>
        /// XmlSerializer marks derived Element and DataItem objects with an xsi:type attribute, and
        /// this method rewrites those start tags to a plain type attribute. The match is on literal
        /// text with a single space, so other elements carrying xsi:type are left as they are.
        /// </summary>
        private string RemoveXsi(string input)
        {
            input = input.Replace(@"<Element xsi:type=", "<Element type=");
            input = input.Replace(@"<DataItem xsi:type=", "<DataItem type=");

            return input;
        }

        private string GetSerializedInspection(Main inspection)
        {
            using (var sww = new StringWriter())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Main), "PrireVexTeltevik");
                serializer.Serialize(sww, inspection);

                // The StringWriter makes the serializer declare utf-16. The declaration is
                // rewritten to utf-8 because UploadInspection sends the text as UTF-8 bytes.
                var cleanedUpResult = sww.ToString().Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "<?xml version=\"1.0\" encoding=\"utf-8\"?>");

                return RemoveXsi(cleanedUpResult);
            }
        }

        private Response DeserializeResponse(string xmlResponse)
        {
            using (var reader = new StringReader(xmlResponse))
            {
                var serializer = new XmlSerializer(typeof(Response));
                return (Response)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// The file name joins the local time to the second, the label and the relation text, for
        /// example "&lt;time&gt; - InspectionRequest - &lt;relation&gt;.xml". StreamWriter
        /// overwrites an existing file, so two writes with the same label for the same relation
        /// within one second keep only the second.
        /// </summary>
        private void WriteXmlToFile(string xml, string name, RelationId relationId)
        {
            string tempDate = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");

            string fileName = tempDate + " - " + name + " - " + relationId.AsString() + ".xml";

            using (StreamWriter outfile = new StreamWriter(logsDirectory + @"\" + fileName))
            {
                outfile.Write(xml);
            }
        }

        private HttpWebRequest CreateRequest(string requestUrl, string method)
        {
            // These ServicePointManager settings apply to the whole process and are set again on
            // every request. They enable TLS 1.0, 1.1 and 1.2 for all later connections.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            
            HttpWebRequest request = WebRequest.Create(requestUrl) as HttpWebRequest;

            request.Method = method;
            // Zero fits GET requests; UploadInspection replaces it with the body length before
            // writing.
            request.ContentLength = 0;
            request.ContentType = "application/xml; charset=utf-8";
            request.AllowAutoRedirect = true;
            request.KeepAlive = false;        //Disable  keep-alive. 
            // 600000 ms gives a ten-minute limit for GetRequestStream and GetResponse.
            request.Timeout = 600000;

            return request;
        }
        
        // Reads data from a stream until the end is reached. The
        // data is returned as a byte array. An IOException is
        // thrown if any of the underlying IO calls fail.
        private byte[] ReadFully(Stream stream)
        {
            byte[] buffer = new byte[32768];
            int currentPosition = 0;
            int chunkSize;
            while ((chunkSize = stream.Read(buffer, currentPosition, buffer.Length - currentPosition)) > 0)
            {
                currentPosition += chunkSize;
                // A full buffer might already hold the entire stream, so one byte is read as a
                // probe. -1 means the data fits exactly, and the buffer is returned as it is.
                // Otherwise the buffer doubles and the probe byte is stored. Example: 40000 bytes
                // fill the first 32768, the probe succeeds, and the buffer grows to 65536 with
                // position 32769. The loop then reads the remaining 7231 bytes, and the final copy
                // trims the result to 40000.
                if (currentPosition == buffer.Length)
                {
                    int nextByte = stream.ReadByte();
                    if (nextByte == -1)
                    {
                        return buffer;
                    }

                    byte[] newBuffer = new byte[buffer.Length * 2];
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[currentPosition] = (byte)nextByte;
                    buffer = newBuffer;
                    currentPosition++;
                }
            }

            byte[] correctResult = new byte[currentPosition];
            Array.Copy(buffer, correctResult, currentPosition);
            return correctResult;
        }
        
        /// <summary>
        /// Posts the serialized inspection to the site URL without an ext_id. ContentLength is the
        /// UTF-8 byte count, which is larger than the character count whenever the XML holds
        /// non-ASCII letters such as æ or ø. An HTTP error status makes GetResponse throw a
        /// WebException, which is caught like any other error: e carries it and null is returned.
        /// </summary>
        public Response UploadInspection(Main inspection, RelationId relationId, out Exception e)
        {
            string requestUrl = this.conf.GetUrl(null, relationId.site_id);

            try
            {
                string xmlRequest = GetSerializedInspection(inspection);

                if (writeDebugXmlFiles) 
                {
                    WriteXmlToFile(xmlRequest, "InspectionRequest", relationId);
                }
                
                byte[] post = Encoding.UTF8.GetBytes(xmlRequest);

                HttpWebRequest request = CreateRequest(requestUrl, "POST");
                request.ContentLength = post.Length;

                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(post, 0, post.Length);
                }
                HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();

                StringBuilder xmlResponseBuilder = new StringBuilder();
                using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                {
                    xmlResponseBuilder.Append(streamReader.ReadToEnd());
                }

                var xmlResponse = xmlResponseBuilder.ToString();
                
                if (writeDebugXmlFiles) 
                {
                    WriteXmlToFile(xmlResponse, "InspectionResponse", relationId);
                }

                e = null;
                return DeserializeResponse(xmlResponse);
            }
            catch (Exception tempException)
            {
                e = tempException;
                return null;
            }
        }

        /// <summary>
        /// Counts as ready only when the response type is "success" and its value is exactly
        /// "true". Any other valid answer returns false with e null, while a failed call returns
        /// false with e set.
        /// </summary>
        public bool IsInspectionAnswerReady(RelationId inspectionToDownload, out Exception e)
        {
            try
            {
                string requestUrl = this.conf.GetUrl(inspectionToDownload.ext_id, inspectionToDownload.site_id) + "&download=false&delete=false";

                HttpWebRequest request = CreateRequest(requestUrl, "GET");

                HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();

                StringBuilder xmlResponseBuilder = new StringBuilder();
                using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                {
                    xmlResponseBuilder.Append(streamReader.ReadToEnd());
                }

                var xmlResponse = xmlResponseBuilder.ToString();

                if (writeDebugXmlFiles) 
                {
                    WriteXmlToFile(xmlResponse, "StatusResponse", inspectionToDownload);
                }

                Response response = DeserializeResponse(xmlResponse);
                string responseType = response.Value.type;
                string statusMessage = response.Value.value;

                e = null;
                if (responseType.Equals("success") && statusMessage.Equals("true"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception tempException)
            {
                e = tempException;
                return false;
            }
        }

        /// <summary>
        /// Returns the parsed answer with e null, or null with e set. Unlike
        /// IsInspectionAnswerReady, it does not check the response type, so the caller has to do
        /// so.
        /// </summary>
        public Response DownloadInspection(RelationId inspectionToDownload, out Exception e)
        {
            try
            {
                string requestUrl = this.conf.GetUrl(inspectionToDownload.ext_id, inspectionToDownload.site_id) + "&download=true&delete=false&last_check_id=0";

                HttpWebRequest request = CreateRequest(requestUrl, "GET");

                HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();

                StringBuilder xmlResponseBuilder = new StringBuilder();
                using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                {
                    xmlResponseBuilder.Append(streamReader.ReadToEnd());
                }

                var xmlResponse = xmlResponseBuilder.ToString();

                if (writeDebugXmlFiles) 
                {
                    WriteXmlToFile(xmlResponse, "DownloadResponse", inspectionToDownload);
                }

                e = null;
                return DeserializeResponse(xmlResponse);
            }
            catch (Exception tempException)
            {
                e = tempException;
                return null;
            }
        }

        /// <summary>
        /// Deletion is confirmed only when the server answers "success" with the same ext_id as its
        /// value. For ext_id "A9", a value of "A9" gives true, and any other value gives false with
        /// e null.
        /// </summary>
        public bool DeleteInspection(RelationId inspectionToDelete, out Exception e)
        {
            try
            {
                string requestUrl = this.conf.GetUrl(inspectionToDelete.ext_id, inspectionToDelete.site_id) + "&download=false&delete=true";

                HttpWebRequest request = CreateRequest(requestUrl, "GET");
                HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();

                StringBuilder xmlResponseBuilder = new StringBuilder();
                using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                {
                    xmlResponseBuilder.Append(streamReader.ReadToEnd());
                }

                var xmlResponse = xmlResponseBuilder.ToString();

                if (writeDebugXmlFiles) 
                {
                    WriteXmlToFile(xmlResponse, "DeleteResponse", inspectionToDelete);
                }

                Response response = DeserializeResponse(xmlResponse);

                e = null;
                if (!response.Value.type.Equals("success") || !response.Value.value.Equals(inspectionToDelete.ext_id))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception tempException)
            {
                e = tempException;
                return false;
            }
        }
        
        /// <summary>
        /// The URL is written to the debug file before it is checked, with a placeholder text when
        /// it is null. Null or empty input, and a URL that is not absolute, return null with a new
        /// Exception in e, and no request is made.
        /// </summary>
        public byte[] DownloadFile(string requestUrl, RelationId relationId, out Exception e)
        {
            try
            {
                if (writeDebugXmlFiles) 
                {
                    WriteXmlToFile(requestUrl??"Ingen url", "PictureUrl", relationId);
                }

                if (string.IsNullOrEmpty(requestUrl))
                {
                    e = new Exception("requestUrl was null or empty");
                    return null;
                }

                Uri uri;
                if (!Uri.TryCreate(requestUrl, UriKind.Absolute, out uri))
                {
                    e = new Exception("requestUrl kunne ikke oversættes til en Absolute URI. requestUrl = " + requestUrl);
                    return null;
                }

                HttpWebRequest request = CreateRequest(requestUrl, "GET");

                HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();
                byte[] result;
                // Closing the stream frees the connection for the next file of the same host.
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    result = ReadFully(responseStream);
                }

                e = null;
                return result;
            }
            catch (Exception tempException)
            {
                // An error answer from the server comes with its own response, closed here too.
                (tempException as WebException)?.Response?.Close();
                // The whole exception text, including inner exceptions and the stack trace, is
                // kept as the debug file.
                if (writeDebugXmlFiles) 
                {
                    WriteXmlToFile(tempException.ToString(), "PictureException", relationId);
                }
                e = tempException;
                return null;
            }
        }
    }
}
