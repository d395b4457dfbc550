/*
 * A WebClient subclass whose requests time out after 60 seconds. Conectado checks connectivity by
 * opening a probe URL. SendException uses that check, then mails an HTML report built by Report,
 * which includes the OS caption and architecture from WMI, the user name and the exception
 * details. Any failure is swallowed so callers continue.
 */
using System;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace SelmeTro
{
public class Internet : WebClient
{
/// <summary>
/// Returns true only if the probe stream opens; any exception, including a timeout, gives false.
/// Each read makes a fresh request, which can take up to 60 seconds.
/// </summary>
public static bool Conectado
{
get
{
try
{
using (Internet Cliente = new Internet())
// The addresses are settings: an environment variable of that name, or else the value here.
using (Cliente.OpenRead(Environment.GetEnvironmentVariable("GALDANEX_PROBE") ?? "http://www.google.com"))
{
return true;
}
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
// The 60,000 ms timeout applies to every request this class makes, including the Conectado probe.
Request.Timeout = 60 * 1000;
return Request;
}

/// <summary>
/// Does nothing when Conectado is false and ignores any SMTP failure, so a report can be lost
/// without notice.
/// </summary>
public static void SendException(string Module, Exception Exception, object Object = null, string ExtraMesage = null)
{
if (Conectado)
{
try
{
SmtpClient SmtpClient = new SmtpClient();
SmtpClient.Port = 587;
SmtpClient.Host = Environment.GetEnvironmentVariable("GALDANEX_SMTP") ?? "smtp.gmail.com";
SmtpClient.EnableSsl = true;
SmtpClient.Timeout = 10 * 1000;
SmtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
SmtpClient.UseDefaultCredentials = false;
SmtpClient.Credentials = new NetworkCredential("reportes@mail.example", "SMTP_PASSWORD_PLACEHOLDER");
MailMessage Mail = new MailMessage("reportes@mail.example", "reportes@mail.example", Module, Report(Exception, Object, ExtraMesage));
Mail.BodyEncoding = Encoding.UTF8;
Mail.IsBodyHtml = true;
Mail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
SmtpClient.Send(Mail);
}
catch { }
}
}

/// <summary>
/// The class name of Object is included only when it is non-null, and the extra message is appended
/// after a blank line only when it is given.
/// </summary>
private static string Report(Exception Exception, object Object = null, string ExtraMessage = null)
{
string ExceptionReport = String.Empty;
ExceptionReport += "<b>Sistema Operativo</b>: " + SystemInformation + "<br>";
ExceptionReport += "<b>Usuario del Sistema</b>: " + Environment.UserName + "<br><br>";
if (Object != null) { ExceptionReport += "<b>Clase</b>: " + Object.GetType().Name + "<br>"; }
ExceptionReport += "<b>Tipo</b>: " + Exception.GetType().Name + "<br>";
ExceptionReport += "<b>Mensaje</b>: " + Exception.Message + "<br>";
ExceptionReport += "<b>Pila de Llamadas</b>: " + Exception.StackTrace;
if (ExtraMessage != null) { ExceptionReport += "<br><br>" + "<b>Mensaje Extra</b>: " + ExtraMessage; }
return ExceptionReport;
}

/// <summary>
/// Appends the caption and architecture of each Win32_OperatingSystem instance that WMI returns,
/// skipping null properties. It returns an empty string when none are returned.
/// </summary>
private static string SystemInformation
{
get
{
ManagementObjectSearcher Searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
string Information = "";
foreach (ManagementObject OperatingSystem in Searcher.Get())
{
if (OperatingSystem["Caption"] != null) { Information += OperatingSystem["Caption"].ToString(); }
if (OperatingSystem["OSArchitecture"] != null) { Information += " " + OperatingSystem["OSArchitecture"].ToString(); }
}
return Information;
}
}
}
}
