/*
 * Client for the program's HTTP API. Every request makes a fresh WebService, which adds the API
 * key and a session-code header, by default User.Code, and sets a 60-second timeout. Get, Post and
 * Put append the endpoint to the v2 base address and parse the reply as JSON. On any failure they
 * log the error, report it through SendException and return a {"success":false} collection instead
 * of throwing, so callers always get a collection to test. The Async-named variants run the
 * task-based call on the thread pool and block until it finishes. SendException gathers assembly,
 * OS and exception details into compact JSON and posts them to the "bugs" endpoint.
 */
using System;
using System.Net;
using Ionic.Zip;
using System.Text;
using System.Threading;
using System.Drawing.Imaging;
using System.Collections.Specialized;
using GALDANEX;
using System.Threading.Tasks;

/// <summary>
///     API reference to get/post requests in both API versions v1 and v2.
/// </summary>
//// <see cref="WebService"/>
namespace GALDANEX
{
    /// <summary>
    /// Derives from WebClient to add fixed headers in the constructor and a timeout on each
    /// request.
    /// </summary>
    class WebService : WebClient
    {
        // API connection
        // The addresses are settings: an environment variable of that name, or else the value here.
        internal static string Setting(string Name, string Default) => Environment.GetEnvironmentVariable(Name) ?? Default;
        /// <summary>
        /// The setting is read on every access, so a changed environment variable applies to the
        /// next request. Endpoints are appended directly, so a base address must end with a slash,
        /// as the defaults do.
        /// </summary>
        internal static string API_WEB_SERVICE => Setting("GALDANEX_API", "https://service.example/api/");
        internal static string API_WEB_SERVICE_V2 => Setting("GALDANEX_API_V2", "https://service.example/apiv2/shtp/");
        internal static string ONLINE_PROBE => Setting("GALDANEX_PROBE", "http://www.google.com");

        internal const string API_KEY = "YOUR_API_KEY";
        internal const int OK = 200;

        /// <summary>
        /// Any exception, including a timeout, gives false; the response stream is closed at once,
        /// and the caller is blocked while the probe runs.
        /// </summary>
        internal static bool IsConnected
        {
            get
            {
                try
                {
                    using (new WebService().OpenRead(ONLINE_PROBE))
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        protected override WebRequest GetWebRequest(Uri Address)
        {
            WebRequest Request = base.GetWebRequest(Address);
            // The value is in milliseconds and applies to synchronous requests made through this
            // client.
            Request.Timeout = 60000; // 60 seconds
            return Request;
        }

        internal WebService(string GaldanexSessionCode = null)
        {
            Headers.Add("x-api-key", API_KEY);
            // Headers belong to each instance, and a new instance is made per call, so User.Code
            // is looked up again for every request.
            Headers.Add("galdanex-session-code", GaldanexSessionCode ?? User.Code);
        }

        private static async Task<byte[]> getAsync(string Endpoint)
        {
            return await new WebService().DownloadDataTaskAsync(API_WEB_SERVICE_V2 + Endpoint);
        }

        /// <summary>
        ///     The HTTP GET Request method asynchronous.
        /// </summary>
        /// <param name="Endpoint">The endpoint syntax: resource or resource/{id}/.../{id}.</param>
        /// <returns>GetRequestResponse | returns null if GaldanexWebResponse is fail.</returns>
        internal static JsonObjectCollection GetAsync(string Endpoint)
        {
            try
            {
                // The async call runs on the thread pool and .Result blocks, so a caller with a UI
                // synchronization context does not wait on a continuation it must run itself.
                // Failures arrive wrapped in AggregateException and fall to the general catch. If
                // the parse yields anything other than a collection, "as" returns null.
                return new JsonTextParser().Parse(Encoding.Default.GetString(Task.Run(() => getAsync(Endpoint)).Result)) as JsonObjectCollection;
            }
            catch(Exception Exception)
            {
                Logger.Write(Exception);
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception);
            }
            // Reached only after a failure, so callers tell success from failure by the "success"
            // member instead of catching exceptions.
            return new JsonTextParser().Parse(@"{""success"":false}") as JsonObjectCollection;
        }

        internal static JsonObjectCollection Get(string Endpoint)
        {
            try
            {
                // Blocks the calling thread for the whole request; Encoding.Default decodes the
                // reply with the system's default code page.
                return new JsonTextParser().Parse(Encoding.Default.GetString(new WebService().DownloadData(API_WEB_SERVICE_V2 + Endpoint))) as JsonObjectCollection;
            }
            catch(Exception Exception)
            {
                Logger.Write(Exception);
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception);
            }
            return new JsonTextParser().Parse(@"{""success"":false}") as JsonObjectCollection;
        }

        private static async Task<byte[]> postAsync(string Endpoint, NameValueCollection NameValueCollection)
        {
            return await new WebService().UploadValuesTaskAsync(API_WEB_SERVICE_V2 + Endpoint, NameValueCollection);
        }

        /// <summary>
        ///     The HTTP POST Request method asynchronous.
        /// </summary>
        /// <param name="Endpoint">The endpoint syntax: resource or resource/{id}/.../{id}.</param>
        /// <param name="NameValueCollection">The data that dictionary value list POST request data.</param>
        /// <returns>PostRequestResponse | returns null if GaldanexWebResponse is fail.</returns>
        internal static JsonObjectCollection PostAsync(string Endpoint, NameValueCollection NameValueCollection)
        {
            try
            {
                return new JsonTextParser().Parse(Encoding.Default.GetString(Task.Run(() => postAsync(Endpoint, NameValueCollection)).Result)) as JsonObjectCollection;
            }
            catch(Exception Exception)
            {
                Logger.Write(Exception);
                // A report that can't be sent is only logged: reporting it would call this again without end.
                if (Endpoint != "bugs") SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception);
            }
            return new JsonTextParser().Parse(@"{""success"":false}") as JsonObjectCollection;
        }

        internal static JsonObjectCollection Post(string Endpoint, NameValueCollection NameValueCollection)
        {
            try
            {
                return new JsonTextParser().Parse(Encoding.Default.GetString(new WebService().UploadValues(API_WEB_SERVICE_V2 + Endpoint, NameValueCollection))) as JsonObjectCollection;
            }
            catch(Exception Exception)
            {
                Logger.Write(Exception);
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception);
            }
            return new JsonTextParser().Parse(@"{""success"":false}") as JsonObjectCollection;
        }

        private static async Task<byte[]> putAsync(string Endpoint, NameValueCollection NameValueCollection)
        {
            // Passing "PUT" sends the form-encoded values with that method instead of POST.
            return await new WebService().UploadValuesTaskAsync(API_WEB_SERVICE_V2 + Endpoint, "PUT", NameValueCollection);
        }

        /// <summary>
        ///     The HTTP PUT Request method asynchronous.
        /// </summary>
        /// <param name="Endpoint">The endpoint syntax: resource or resource/{id}/.../{id}.</param>
        /// <param name="NameValueCollection">The data that dictionary value list POST request data.</param>
        /// <returns>PutRequestResponse | returns null if GaldanexWebResponse is fail.</returns>
        internal static JsonObjectCollection PutAsync(string Endpoint, NameValueCollection NameValueCollection)
        {
            try
            {
                return new JsonTextParser().Parse(Encoding.Default.GetString(Task.Run(() => putAsync(Endpoint, NameValueCollection)).Result)) as JsonObjectCollection;
            }
            catch(Exception Exception)
            {
                Logger.Write(Exception);
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception);
            }
            return new JsonTextParser().Parse(@"{""success"":false}") as JsonObjectCollection;
        }

        internal static JsonObjectCollection Put(string Endpoint, NameValueCollection NameValueCollection)
        {
            try
            {
                return new JsonTextParser().Parse(Encoding.Default.GetString(new WebService().UploadValues(API_WEB_SERVICE_V2 + Endpoint, "PUT", NameValueCollection))) as JsonObjectCollection;
            }
            catch(Exception Exception)
            {
                Logger.Write(Exception);
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception);
            }
            return new JsonTextParser().Parse(@"{""success"":false}") as JsonObjectCollection;
        }

        /// <summary>
        /// Logs locally first, so the error is recorded even if the report below cannot be sent.
        /// </summary>
        internal static void SendException(System.Reflection.Assembly Assembly, Exception Exception, object Object = null, string Extras = null)
        {
            Logger.Write(Assembly, Exception);
            // The flag is static, so it stays false for all JSON text generated later in the
            // process, not only for this report.
            JsonUtility.GenerateIndentedJsonText = false;
            // Version.ToString(2) keeps major and minor only, e.g. 3.2 from 3.2.0.0.
            JsonObjectCollection Json = new JsonObjectCollection()
            {
                new JsonStringValue("assembly", Assembly.GetName().Name),
                new JsonStringValue("assembly_version", Assembly.GetName().Version.ToString(2)),
                new JsonStringValue("software", Software.Name),
                new JsonStringValue("revision", Software.Revision),
                new JsonStringValue("os", SystemSpecifications.OS),
                new JsonStringValue("autocad", AutoCAD.CurrentVersion.ToString())
            };
            // The class name is included only when the caller passes the object involved; Extras
            // is added only when given.
            if (Object != null) Json.Add(new JsonStringValue("class", Object.GetType().Name));
            Json.Add(new JsonStringValue("type", Exception.GetType().Name));
            Json.Add(new JsonStringValue("message", Exception.Message));
            Json.Add(new JsonStringValue("stacktrace", Exception.StackTrace));
            if (Extras != null) Json.Add(new JsonStringValue("extras", Extras));

            // This uses PostAsync, whose catch does not report failures for this endpoint, and the
            // reply is discarded; the call still blocks until the request ends.
            PostAsync("bugs", new NameValueCollection
            {
                {
                    "bug",
                    Json.ToString()
                }
            });

            return;
        }
    }
}
