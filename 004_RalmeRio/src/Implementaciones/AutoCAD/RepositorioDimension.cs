/*
 * Stores Dimension records in LiteDB and maps a drawing handle to the dimension, its system
 * through IdGranPadre, or its pipe through IdPadre. The handle-based lookups all resolve the
 * dimension first and return null when no dimension has the handle.
 */
using RalmeRio.Implementaciones.SistemasPresurizados;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using LiteDB;
using System.Collections.Generic;
using System.Linq;


namespace RalmeRio.Implementaciones.AutoCAD
{
    public class RepositorioDimension : RepositorioBase<Dimension>, RalmeRio.Interfaces.AutoCAD.IRepositorioDimension
    {
        public RepositorioDimension(ILiteDatabase db) : base(db)
        {
        }

        public Sistema ObtenerGranPadre(string Handle)
        {
            var respsis = new RepositorioSistema(DB);
            var dim = ObtenerPorHandle(Handle);
            if (dim != null)
            {
                var sis = respsis.EncontrarPorId(dim.IdGranPadre);
                return sis;
            }
            return null;
        }

        /// <summary>
        /// Include loads the EstiloDimension and Texto references into the returned object; FindOne
        /// yields null when no dimension has the handle.
        /// </summary>
        public Dimension ObtenerPorHandle(string Handle) =>
            Collection
            .Include(x => x.EstiloDimension)
            .Include(x => x.Texto)
            .FindOne(x => x.Handle.Equals(Handle));

        public Tuberia ObtenerTuberia(string handle)
        {
            var repTub = new RepositorioTuberia(DB);
            var col = ObtenerPorHandle(handle);
            if (col != null)
            {
                // A dimension's IdPadre is read as a pipe id, the same link
                // RepositorioTuberia.ObtenerPorHandle follows from a dimension handle, so the pipe
                // comes back with its Includes loaded.
                var tub = repTub.EncontrarPorId(col.IdPadre);
                return tub;
            }
            return null;
        }

        /// <summary>
        /// Only the listed handles under the given system.
        /// </summary>
        public List<Dimension> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Skip 0 and limit int.MaxValue return all matches; an empty Handles list gives an
            // empty list.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre), 0, int.MaxValue).ToList();
        }
    }
}
