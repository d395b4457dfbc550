using Autodesk.AutoCAD.ApplicationServices;

namespace GALDANEXCommon
{
    /// <summary>Error and warning notices shown to the user through AutoCAD's alert dialog.</summary>
    public static class MSG
    {
        public static void MsgError(string Titulo, string Mensaje = "") => Application.ShowAlertDialog("Error: " + Titulo + (Mensaje.Length > 0 ? "\n" + Mensaje : ""));

        public static void MsgWarning(string Titulo, string Mensaje = "") => Application.ShowAlertDialog("Aviso: " + Titulo + (Mensaje.Length > 0 ? "\n" + Mensaje : ""));
    }
}
