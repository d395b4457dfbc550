/*
 * Extension helpers for files and drawing objects: a lock probe that tries an exclusive read open,
 * and a one-line forwarder that hands tagging values to another class unchanged.
 */
using System.IO;

namespace ZenviTo
{
    internal static partial class Extensiones
    {
        internal static bool IsLocked(this FileInfo FileInfo)
        {
            FileStream stream = null;

            try
            {
                // FileShare.None makes the open fail while any other handle holds the file.
                stream = FileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch
            {
                // Every exception counts as locked, including a missing file or denied access.
                return true;
            }
            finally
            {
                // stream is still null when Open threw, so only a successful open is closed.
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
        /// <summary>Tags a drawing object with its application, type and parent handle (see GALDANEXObjeto).</summary>
        internal static void GuardarGALDANEXPropiedades(this Autodesk.AutoCAD.DatabaseServices.DBObject DBObject, string Aplicacion, string GALDANEXTipo, string HandlePadre) => BraroMex.GALDANEXObjeto.GuardarGALDANEXPropiedades(DBObject, Aplicacion, GALDANEXTipo, HandlePadre);
    }
}
