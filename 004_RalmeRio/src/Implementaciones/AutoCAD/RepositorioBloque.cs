/*
 * Stores Bloque records in LiteDB and, from a drawing handle, returns the block itself, its system
 * through IdGranPadre, or its pipe. Each parent lookup first resolves the block by handle and
 * builds a sibling repository on the same DB. It returns null when no block carries the handle.
 */
using RalmeRio.Implementaciones.SistemasPresurizados;
using RalmeRio.Interfaces.SistemasPresurizados;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using LiteDB;
using System.Collections.Generic;
using System.Linq;


namespace RalmeRio.Implementaciones.AutoCAD
{
    public class RepositorioBloque : RepositorioBase<Bloque>, IRepositorioBloque
    {
        public RepositorioBloque(ILiteDatabase db) : base(db)
        {
        }

        public Sistema ObtenerGranPadre(string Handle)
        {
            var respsis = new RepositorioSistema(DB);
            var blo = ObtenerPorHandle(Handle);
            if (blo != null)
            {
                var sis = respsis.EncontrarPorId(blo.IdGranPadre);
                return sis;
            }
            return null;
        }

        public Bloque ObtenerPorHandle(string Handle) => Collection.FindOne(x => x.Handle.Equals(Handle));

        public Tuberia ObtenerTuberia(string handle)
        {
            var repTub = new RepositorioTuberia(DB);
            var bloq = ObtenerPorHandle(handle);
            if (bloq != null)
            {
                // The pipe is found by passing the same handle to
                // RepositorioTuberia.ObtenerPorHandle, which tries dimension, block and polyline
                // parts in turn; the block lookup above only decides whether that call is made.
                var tub = repTub.ObtenerPorHandle(bloq.Handle);
                return tub;
            }
            return null;
        }

        /// <summary>
        /// Only the listed handles under the given system.
        /// </summary>
        public List<Bloque> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Skip 0 and limit int.MaxValue return every match. An empty Handles list matches
            // nothing, and a repeated handle does not repeat a result, since the filter runs over
            // the stored documents.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre), 0, int.MaxValue).ToList();
        }
    }
}
