/*
 * Stores Texto records for pressurized systems and maps a text's drawing handle to what it belongs
 * to: a connection, a connection label, a dimension, a system or a pipe. Each lookup resolves the
 * text by handle first and builds the needed sibling repository on the same DB. It returns null
 * when no text has the handle.
 */
using RalmeRio.Implementaciones.AutoCAD;
using RalmeRio.Interfaces.SistemasPresurizados;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using LiteDB;
using System.Collections.Generic;
using System.Linq;


namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioTextoSistema : RepositorioBase<Texto>, IRepositorioTextoSistema
    {
        public RepositorioTextoSistema(ILiteDatabase db) : base(db)
        {
        }

        public Conexion ObtenerConexion(string Handle)
        {
            var repCon = new RepositorioConexion(DB);
            var repEtiCon = new RepositorioEtiquetaConexion(DB);

            // The text's IdPadre is first tried as a connection id. If no connection matches, it
            // is tried as a connection label id, and that label's IdPadre gives the connection.
            // The result is null when both fail.
            var dim = ObtenerPorHandle(Handle);
            if (dim != null)
            {
                var con = repCon.EncontrarPorId(dim.IdPadre);
                if (con == null)
                {
                    var etiCon = repEtiCon.EncontrarPorId(dim.IdPadre);
                    if (etiCon != null)
                        return repCon.EncontrarPorId(etiCon.IdPadre);
                }
                else
                    return con;
            }
            return null;
        }

        public Dimension ObtenerDimension(string Handle)
        {
            var repCol = new RepositorioDimension(DB);
            var col = ObtenerPorHandle(Handle);
            if (col != null)
            {
                // The text's IdPadre is read as the id of the Dimension that carries the text.
                var dim = repCol.EncontrarPorId(col.IdPadre);
                return dim;
            }
            return null;
        }

        public EtiquetaConexion ObtenerEtiquetaConexion(string Handle)
        {
            var repEtiCon = new RepositorioEtiquetaConexion(DB);
            var txt = ObtenerPorHandle(Handle);
            if (txt != null)
            {
                var etiCon = repEtiCon.EncontrarPorId(txt.IdPadre);
                return etiCon;
            }
            return null;
        }

        public Sistema ObtenerGranPadre(string Handle)
        {
            var repSis = new RepositorioSistema(DB);
            var txt = ObtenerPorHandle(Handle);
            if (txt != null)
            {
                // The system is reached through the text's IdGranPadre.
                var sis = repSis.EncontrarPorId(txt.IdGranPadre);
                return sis;
            }
            return null;
        }

        public Texto ObtenerPorHandle(string Handle) => Collection.FindOne(x => x.Handle.Equals(Handle));

        public Tuberia ObtenerTuberia(string Handle)
        {
            var repTub = new RepositorioTuberia(DB);
            var txt = ObtenerPorHandle(Handle);
            if (txt != null)
            {
                // The pipe is loaded through RepositorioTuberia.EncontrarPorId using the text's
                // IdGranPadre, so its block, labels and polyline come back loaded.
                var tub = repTub.EncontrarPorId(txt.IdGranPadre);
                return tub;
            }
            return null;
        }

        /// <summary>
        /// Only the listed handles under the given system.
        /// </summary>
        public List<Texto> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Skip 0 and limit int.MaxValue return all matches; an empty Handles list gives an
            // empty list.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre), 0, int.MaxValue).ToList();
        }
    }
}
