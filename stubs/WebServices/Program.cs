// Stand-in for the program's web services (sign-in, seats, profile, updates, crash reports, quotations, project uploads,
// detail drawings): one small HTTP server on 127.0.0.1 with its own user list. Quotation requests and project uploads are
// kept as files in the folder "received" beside the user list; detail drawings (any path ending in .dwg) are a blank placeholder.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebServices
{
    /// <summary>
    /// Usage: GALDANEXWebServices.exe PORT [users.json]. Answers /api/&lt;endpoint&gt; (the session
    /// service), /apiv2/shtp/&lt;endpoint&gt; (crash reports, quotations), /api/proyectos (project uploads),
    /// /avatars/&lt;file&gt;, &lt;any path&gt;.dwg (detail drawings) and / (the online probe).
    /// The user list holds each account's password, seats, open sessions (machine codes) and profile;
    /// it is read on every request and every change is written back to it.
    /// </summary>
    public static class Program
    {
        private static string DataFile;
        private static string AvatarFolder;
        private static string ReceivedFolder;
        private static string Prefix;
        private static JObject Data;

        public static void Main(string[] Arguments)
        {
            int Port = int.Parse(Arguments[0]);
            DataFile = Path.GetFullPath(Arguments.Length > 1 ? Arguments[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.json"));
            AvatarFolder = Path.Combine(Path.GetDirectoryName(DataFile), "avatars");
            Directory.CreateDirectory(AvatarFolder);
            ReceivedFolder = Path.Combine(Path.GetDirectoryName(DataFile), "received");
            Directory.CreateDirectory(ReceivedFolder);
            Prefix = "http://127.0.0.1:" + Port + "/";

            HttpListener Listener = new HttpListener();
            Listener.Prefixes.Add(Prefix);
            Listener.Start();
            Console.WriteLine("Listening on " + Prefix);
            while (true)
            {
                HttpListenerContext Context = Listener.GetContext();
                try { Answer(Context); }
                catch (Exception Exception) { Console.WriteLine(Exception); Context.Response.StatusCode = 500; }
                Context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext Context)
        {
            string Path = Context.Request.Url.AbsolutePath;
            Console.WriteLine(Context.Request.HttpMethod + " " + Path);
            if (Path.StartsWith("/avatars/"))
            {
                string File = System.IO.Path.Combine(AvatarFolder, System.IO.Path.GetFileName(HttpUtility.UrlDecode(Path)));
                if (!System.IO.File.Exists(File)) { Context.Response.StatusCode = 404; return; }
                byte[] Bytes = System.IO.File.ReadAllBytes(File);
                Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
                return;
            }
            if (Path == "/") { Write(Context, "GALDANEX"); return; }
            if (Path.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase))
            {
                // No drawing came with the project: every detail drawing is the blank placeholder.
                byte[] Bytes = System.IO.File.ReadAllBytes(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Blanco.dwg"));
                Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
                return;
            }

            byte[] Body;
            using (MemoryStream Stream = new MemoryStream()) { Context.Request.InputStream.CopyTo(Stream); Body = Stream.ToArray(); }
            NameValueCollection Form = (Context.Request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded")
                ? HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Body)) : new NameValueCollection();
            string Endpoint = Path.Substring(Path.LastIndexOf('/') + 1);
            // The list is read on every request, so an edit of the file counts at once.
            Data = JObject.Parse(File.ReadAllText(DataFile));
            Write(Context, Reply(Endpoint, Form, Context.Request, Body).ToString(Formatting.None));
        }

        private static JObject Reply(string Endpoint, NameValueCollection Form, HttpListenerRequest Request, byte[] Body)
        {
            JObject User = null;
            string Code = Form["code"] ?? Request.Headers["galdanex-session-code"];
            switch (Endpoint)
            {
                case "start_session":
                    User = (JObject)Users.FirstOrDefault(U => string.Equals((string)U["email"], Form["email"], StringComparison.OrdinalIgnoreCase));
                    if (User == null || (string)User["password"] != Form["password"])
                        return new JObject { ["code"] = 200, ["start_session"] = false };
                    JArray Sessions = (JArray)User["sessions"];
                    if (!Sessions.Any(S => (string)S == Code) && Sessions.Count >= (int)User["seats"])
                        return new JObject { ["code"] = 200, ["start_session"] = true, ["sessions_exceeded"] = true };
                    if (!Sessions.Any(S => (string)S == Code)) Sessions.Add(Code);
                    Save();
                    JObject Reply = Profile(User);
                    Reply["start_session"] = true;
                    if (Data["notification"] != null && Data["notification"].Type != JTokenType.Null) Reply["notification"] = Data["notification"];
                    return Reply;
                case "search_update":
                    JObject Update = Data["update"] as JObject;
                    if (Update == null || (string)Update["revision"] == Form["revision"])
                        return new JObject { ["code"] = 200, ["update"] = false };
                    JObject Offer = (JObject)Update.DeepClone();
                    Offer["code"] = 200;
                    Offer["update"] = true;
                    return Offer;
                case "update_session":
                    NameValueCollection Query = HttpUtility.ParseQueryString(Request.Url.Query);
                    User = (JObject)Users.FirstOrDefault(U => string.Equals((string)U["email"], Query["email"], StringComparison.OrdinalIgnoreCase));
                    if (User == null || !((JArray)User["sessions"]).Any(S => (string)S == Code))
                        return new JObject { ["code"] = 401, ["error"] = "Sesión no válida." };
                    foreach (string Field in new[] { "company", "position", "profession", "phone", "mobile_phone", "description" })
                        User[Field] = Query[Field] ?? "";
                    User["state"] = int.Parse(Query["state"] ?? "0");
                    User["town"] = int.Parse(Query["town"] ?? "0");
                    byte[] Avatar = FilePart(Body, Request.ContentType);
                    if (Avatar != null && Avatar.Length > 0)
                    {
                        File.WriteAllBytes(System.IO.Path.Combine(AvatarFolder, (string)User["email"] + ".png"), Avatar);
                        User["avatar"] = Prefix + "avatars/" + Uri.EscapeDataString((string)User["email"]) + ".png";
                    }
                    Save();
                    return new JObject { ["code"] = 200, ["update_session"] = true };
                case "finish_session":
                    User = (JObject)Users.FirstOrDefault(U => ((JArray)U["sessions"]).Any(S => (string)S == Code));
                    if (User == null) return new JObject { ["code"] = 200, ["finish_session"] = false };
                    ((JArray)User["sessions"]).Where(S => (string)S == Code).ToList().ForEach(S => S.Remove());
                    Save();
                    return new JObject { ["code"] = 200, ["finish_session"] = true };
                case "start_connection":
                case "continue_connection":
                case "start_update_session":
                    bool Known = Users.Any(U => ((JArray)U["sessions"]).Any(S => (string)S == Code));
                    return Known ? new JObject { ["code"] = 200, [Endpoint] = true } : new JObject { ["code"] = 401, ["error"] = "Sesión no válida." };
                case "quotations":
                case "proyectos":
                    // Kept as <endpoint>-<time>.json: the form's fields, or else the body as sent.
                    JObject Fields = new JObject();
                    foreach (string Key in Form.AllKeys) Fields[Key] = Form[Key];
                    string Received = System.IO.Path.Combine(ReceivedFolder, Endpoint + "-" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".json");
                    File.WriteAllText(Received, Form.Count > 0 ? Fields.ToString(Formatting.Indented) : Encoding.UTF8.GetString(Body));
                    Console.WriteLine("Received " + Received);
                    return new JObject { ["code"] = 200, ["success"] = true };
                case "bugs":
                    // Crash reports are received and dropped.
                    return new JObject { ["code"] = 200, ["success"] = true };
                default:
                    return new JObject { ["code"] = 404, ["error"] = "No existe " + Endpoint + "." };
            }
        }

        private static JArray Users => (JArray)Data["users"];

        private static JObject Profile(JObject User)
        {
            JObject Reply = new JObject { ["code"] = 200 };
            foreach (string Field in new[] { "firstname", "lastname", "company", "position", "profession", "phone", "mobile_phone", "state", "town", "description", "avatar" })
                Reply[Field] = User[Field];
            return Reply;
        }

        // The body of the first part of a multipart/form-data request.
        private static byte[] FilePart(byte[] Body, string ContentType)
        {
            if (ContentType == null || !ContentType.StartsWith("multipart/form-data")) return null;
            byte[] Boundary = Encoding.ASCII.GetBytes("\r\n--" + ContentType.Substring(ContentType.IndexOf("boundary=") + 9).Trim('"'));
            int Start = IndexOf(Body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0) + 4;
            int End = IndexOf(Body, Boundary, Start);
            return Start < 4 || End < 0 ? null : Body.Skip(Start).Take(End - Start).ToArray();
        }

        private static int IndexOf(byte[] Data, byte[] Pattern, int From)
        {
            for (int I = From; I <= Data.Length - Pattern.Length; I++)
                if (Data.Skip(I).Take(Pattern.Length).SequenceEqual(Pattern)) return I;
            return -1;
        }

        private static void Save() => File.WriteAllText(DataFile, Data.ToString(Formatting.Indented));

        private static void Write(HttpListenerContext Context, string Text)
        {
            byte[] Bytes = Encoding.UTF8.GetBytes(Text);
            Context.Response.ContentType = "application/json; charset=utf-8";
            Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
        }
    }
}
