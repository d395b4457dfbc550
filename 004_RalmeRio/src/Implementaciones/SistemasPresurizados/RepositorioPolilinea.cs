/*
 * Finds polyline documents by their Handle string and follows the parent ids stored on them.
 * IdPadre leads to a Tuberia through RepositorioTuberia, and IdGranPadre leads to a Sistema
 * through RepositorioSistema. Each of these methods first resolves the polyline with
 * ObtenerPorHandle, and the helper repositories are created on each call over the same database
 * handle.
 */
using RalmeRio.Interfaces.SistemasPresurizados;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioPolilinea : RepositorioBase<Polilinea>, IRepositorioPolilinea
    {
        public RepositorioPolilinea(ILiteDatabase db) : base(db)
        {
        }

        public Dimension ObtenerDimensionSuperior(string Handle)
        {
            var RepoTradicionalTub = new RepositorioTuberia(DB);

            // A missing polyline or a missing pipe ends the chain with null instead of throwing.
            var polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                var Tuberia = RepoTradicionalTub.EncontrarPorId(polilinea.IdPadre);
                if (Tuberia != null)
                {
                    return Tuberia.EtiquetaSuperior;
                }
            }
            return null;
        }

        /// <summary>
        /// This follows the same handle-to-pipe path as ObtenerDimensionSuperior but returns the
        /// pipe's lower label.
        /// </summary>
        public Dimension ObtenerDimensionInferior(string Handle)
        {
            var RepoTradicionalTub = new RepositorioTuberia(DB);

            var polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                var Tuberia = RepoTradicionalTub.EncontrarPorId(polilinea.IdPadre);
                if (Tuberia != null)
                {
                    return Tuberia.EtiquetaInferior;
                }
            }
            return null;
        }

        public Sistema ObtenerGranPadre(string Handle)
        {
            var RepoTradicionalSis = new RepositorioSistema(DB);

            var polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                // This uses the grandparent id, not IdPadre, so it skips the pipe and reaches the
                // system directly.
                return RepoTradicionalSis.EncontrarPorId(polilinea.IdGranPadre);
            }

            return null;
        }

        public Polilinea ObtenerPorHandle(string Handle)
        {
            // FindOne yields the first match or null. If two polylines share a handle, this code
            // does not decide which one is returned.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        public Tuberia ObtenerTuberia(string Handle)
        {
            var RepoTradicionalTub = new RepositorioTuberia(DB);

            var polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                var Tuberia = RepoTradicionalTub.EncontrarPorId(polilinea.IdPadre);
                if (Tuberia != null)
                {
                    return Tuberia;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the listed handles under the given system.
        /// </summary>
        public List<Polilinea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Both conditions must hold, so a listed handle that belongs to another system is
            // excluded. Skip 0 and limit int.MaxValue return every match, and an empty Handles
            // list yields an empty result.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre), 0, int.MaxValue).ToList();
        }
    }
}
