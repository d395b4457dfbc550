/*
 * Calls the remote session service by posting form fields and parsing the JSON reply. Every
 * endpoint method builds a NameValueCollection with API_KEY plus its own fields, sends it through
 * a fresh Internet instance, decodes the bytes with Encoding.Default and parses them into a
 * GALDANEX.JsonObjectCollection for the caller. When any step throws, the catch builds a one-key
 * {"error": message} object instead, so callers can still read the reason from the same out
 * parameter. The connection endpoints run an async upload on the thread pool and block for its
 * result.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;


namespace BravaRix
{
  /// <summary>
  /// Wraps GALDANEX.WebService with one static method per server endpoint. Each method returns true only
  /// when the reply parses and its "code" field is 200, and it always assigns its out object.
  /// </summary>
  class Internet : GALDANEX.WebService
  {
    // The address of the session service is a setting (see GALDANEX.WebService.Setting).
    internal static string Server => Setting("GALDANEX_SERVER", "https://server.example/api/");

    /// <summary>
    /// Every endpoint method creates a new instance, so each request gets its own client state,
    /// including the QueryString that UpdateSession sets.
    /// </summary>
    public Internet() : base(null)
    {
    }

    # region Propiedades Protegidas

    /// <summary>
    /// WebClient calls this for each request it makes, so every upload from this class gets the
    /// timeout below.
    /// </summary>
    protected override WebRequest GetWebRequest(Uri Address)
    {
      WebRequest Request = base.GetWebRequest(Address);
      // 1000 ms × 60 × 1 = 60000 ms, one minute.
      Request.Timeout = 1000 * 60 * 1;
      return Request;
    }

    #endregion
 
    # region Métodos

    public static Boolean MailFormat(String Mail)
    {
      try
      {
        // Constructed only for its exception, which is the signal for a bad format; the object
        // itself is discarded.
        MailAddress MailAddress = new MailAddress(Mail);
        return true;
      }
      catch { }
      return false;
    }

    #endregion

    #region Métodos Web

    /// <summary>
    /// Posts the login fields together with the device details from Session. The caller reads
    /// "start_session" and the other result keys from the out object. The revision string here must
    /// match the one in SearchUpdate and the login form's label.
    /// </summary>
    public static Boolean StartSession(String Email, String Password, String Code, out GALDANEX.JsonObjectCollection JsonObjectCollection)
    {
      NameValueCollection NameValueCollection = new NameValueCollection()
      {
        { "api_key", API_KEY },
        { "email", Email },
        { "password", Password },
        { "code", Code },
        { "username", Session.CurrentUserName },
        { "trademark", Session.TradeMark },
        { "model", Session.Model },
        { "revision", "3.2.22" }
      };
      String JsonString = String.Empty;
      try
      {
        // UploadValues sends a form-encoded POST and blocks until the reply arrives. The endpoint
        // name is appended directly, so Server must end with a slash.
        JsonString = Encoding.Default.GetString(new Internet().UploadValues(Server + "start_session", NameValueCollection));
        Console.WriteLine("Start Session: " + JsonString);
        // If the reply is valid JSON but not an object, the cast gives null, the indexer below
        // throws, and the catch path runs.
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse(JsonString) as GALDANEX.JsonObjectCollection;
        // A reply without "code" yields a null entry, as LoginForm also expects for absent keys.
        // The GetValue call on it then throws and the method returns false.
        return Convert.ToInt32(JsonObjectCollection["code"].GetValue()) == 200;
      }
      catch (Exception Exception)
      {
        // Escapes backslashes first so the backslashes added for quotes and line breaks are not
        // doubled. Example: the message a"b becomes {"error":"a\"b"}, which parses back to a"b.
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse("{\"error\":\"" + Exception.Message.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"}") as GALDANEX.JsonObjectCollection;
        // Passes the raw reply read so far, which is still empty if the upload itself failed.
        SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, null, JsonString);
        return false;
      }
    }

    /// <summary>
    /// The profile fields travel in the URL query while the avatar file is the request body.
    /// </summary>
    public static Boolean UpdateSession(String Company, String Position, String Profession, String Phone, String MobilePhone, int State, int Town, String Description, FileInfo Avatar, out GALDANEX.JsonObjectCollection JsonObjectCollection)
    {
      NameValueCollection NameValueCollection = new NameValueCollection()
      {
        { "api_key", API_KEY },
        { "email", Session.Email },
        { "company", Company },
        { "position", Position },
        { "profession", Profession },
        { "phone", Phone },
        { "mobile_phone", MobilePhone },
        { "state", Convert.ToString(State) },
        { "town", Convert.ToString(Town) },
        { "description", Description }
      };
      Internet Internet = new Internet();
      // UploadFile sends only the file as multipart content, so the text fields go in QueryString,
      // which WebClient appends to the address.
      Internet.QueryString = NameValueCollection;
      String JsonString = String.Empty;
      try
      {
        // A null Avatar throws here, inside the try, so it ends as an error object and a false
        // return, not as an exception to the caller.
        JsonString = Encoding.Default.GetString(Internet.UploadFile(Server + "update_session", Avatar.FullName));
        Console.WriteLine("Update Session: " + JsonString);
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse(JsonString) as GALDANEX.JsonObjectCollection;
        return Convert.ToInt32(JsonObjectCollection["code"].GetValue()) == 200;
      }
      catch (Exception Exception)
      {
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse("{\"error\":\"" + Exception.Message.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"}") as GALDANEX.JsonObjectCollection;
        SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, Internet, JsonString);
        return false;
      }
    }

    /// <summary>
    /// Sends only the key and the current Session.Code. It has the same success and failure
    /// handling as StartSession.
    /// </summary>
    public static Boolean FinishSession(out GALDANEX.JsonObjectCollection JsonObjectCollection)
    {
      NameValueCollection NameValueCollection = new NameValueCollection()
      {
        { "api_key", API_KEY },
        { "code", Session.Code }
      };
      String JsonString = String.Empty;
      try
      {
        JsonString = Encoding.Default.GetString(new Internet().UploadValues(Server + "finish_session", NameValueCollection));
        Console.WriteLine("Finish Session: " + JsonString);
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse(JsonString) as GALDANEX.JsonObjectCollection;
        return Convert.ToInt32(JsonObjectCollection["code"].GetValue()) == 200;
      }
      catch (Exception Exception)
      {
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse("{\"error\":\"" + Exception.Message.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"}") as GALDANEX.JsonObjectCollection;
        SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, null, JsonString);
        return false;
      }
    }

    /// <summary>
    /// Same request shape as FinishSession, aimed at the start_update_session endpoint.
    /// </summary>
    public static Boolean StartUpdateSession(out GALDANEX.JsonObjectCollection JsonObjectCollection)
    {
      NameValueCollection NameValueCollection = new NameValueCollection()
      {
        { "api_key", API_KEY },
        { "code", Session.Code }
      };
      String JsonString = String.Empty;
      try
      {
        JsonString = Encoding.Default.GetString(new Internet().UploadValues(Server + "start_update_session", NameValueCollection));
        Console.WriteLine("Start Update Session: " + JsonString);
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse(JsonString) as GALDANEX.JsonObjectCollection;
        return Convert.ToInt32(JsonObjectCollection["code"].GetValue()) == 200;
      }
      catch (Exception Exception)
      {
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse("{\"error\":\"" + Exception.Message.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"}") as GALDANEX.JsonObjectCollection;
        SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, null, JsonString);
        return false;
      }
    }

    /// <summary>
    /// On any failure it logs the stack trace and returns null, not an exception. The public
    /// overload then turns that null into an error.
    /// </summary>
    private static async Task<byte[]> StartConnection()
    {
      NameValueCollection NameValueCollection = new NameValueCollection()
      {
        { "api_key", API_KEY },
        { "code", Session.Code }
      };
      byte[] Response = null;
      try
      {
        Task<byte[]> Request = new Internet().UploadValuesTaskAsync(Server + "start_connection", NameValueCollection);
        Response = await Request;
        return Response;
      }
      catch (Exception Exception)
      {
        Console.WriteLine(Exception.StackTrace);
      }
      return Response;
    }

    /// <summary>
    /// If the async helper returned null, Encoding.GetString(null) throws ArgumentNullException.
    /// The error object then holds that message, not the original network error.
    /// </summary>
    public static Boolean StartConnection(out GALDANEX.JsonObjectCollection JsonObjectCollection)
    {
      String JsonString = String.Empty;
      try
      {
        // Task.Run keeps the await inside the helper off the caller's synchronization context, so
        // blocking on .Result from the UI thread does not wait on itself.
        JsonString = Encoding.Default.GetString(Task.Run(() => StartConnection()).Result);
        Console.WriteLine("Start Connection: " + JsonString);
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse(JsonString) as GALDANEX.JsonObjectCollection;
        return Convert.ToInt32(JsonObjectCollection["code"].GetValue()) == 200;
      }
      catch (Exception Exception)
      {
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse("{\"error\":\"" + Exception.Message.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"}") as GALDANEX.JsonObjectCollection;
        SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, null, JsonString);
        Console.WriteLine(Exception.StackTrace);
        return false;
      }
    }

    /// <summary>
    /// Same as the private StartConnection, but posts to continue_connection.
    /// </summary>
    private static async Task<byte[]> ContinueConnection()
    {
      NameValueCollection NameValueCollection = new NameValueCollection()
      {
        { "api_key", API_KEY },
        { "code", Session.Code }
      };
      byte[] Response = null;
      try
      {
        Task<byte[]> Request = new Internet().UploadValuesTaskAsync(Server + "continue_connection", NameValueCollection);
        Response = await Request;
        return Response;
      }
      catch (Exception Exception)
      {
        Console.WriteLine(Exception.StackTrace);
      }
      return Response;
    }

    /// <summary>
    /// Same flow as the public StartConnection, including a null reply turning into an
    /// ArgumentNullException message.
    /// </summary>
    public static Boolean ContinueConnection(out GALDANEX.JsonObjectCollection JsonObjectCollection)
    {
      String JsonString = String.Empty;
      try
      {
        JsonString = Encoding.Default.GetString(Task.Run(() => ContinueConnection()).Result);
        Console.WriteLine("Continue Connection: " + JsonString);
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse(JsonString) as GALDANEX.JsonObjectCollection;
        return Convert.ToInt32(JsonObjectCollection["code"].GetValue()) == 200;
      }
      catch (Exception Exception)
      {
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse("{\"error\":\"" + Exception.Message.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"}") as GALDANEX.JsonObjectCollection;
        SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, null, JsonString);
        Console.WriteLine(Exception.StackTrace);
        return false;
      }
    }

    /// <summary>
    /// Reports a fixed version and revision so the server can decide whether an update exists. The
    /// caller reads "update", "revision", "changes", "url" and "date" or "released_at".
    /// </summary>
    public static Boolean SearchUpdate(out GALDANEX.JsonObjectCollection JsonObjectCollection)
    {
      NameValueCollection NameValueCollection = new NameValueCollection()
      {
        { "api_key", API_KEY },
        { "code", Session.Code },
        { "version", "2024" },
        { "revision", "3.2.22" }
      };
      try
      {
        // JsonString is scoped inside the try, and the catch only builds the error object.
        String JsonString = Encoding.Default.GetString(new Internet().UploadValues(Server + "search_update", NameValueCollection));
        Console.WriteLine("Search Update: " + JsonString);
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse(JsonString) as GALDANEX.JsonObjectCollection;
        return Convert.ToInt32(JsonObjectCollection["code"].GetValue()) == 200;
      }
      catch (Exception Exception)
      {
        JsonObjectCollection = new GALDANEX.JsonTextParser().Parse("{\"error\":\"" + Exception.Message.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"}") as GALDANEX.JsonObjectCollection;
        return false;
      }
    }

    #endregion
  }
}
