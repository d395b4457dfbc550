/*
 * Stores lines, which carry their own Handle, and walks from a line up to its label, connection
 * and system. A line's IdPadre points to a connection label and its IdGranPadre to the system, so
 * ObtenerConexion goes from line to label to connection in three lookups.
 */
using RalmeRio.Interfaces.SistemasPresurizados;
using MileLio;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using LiteDB;
using System;

using MileLio.Topografia.Geometrias;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioLinea : RepositorioBase<Linea>, IRepositorioLinea
    {
        public RepositorioLinea(ILiteDatabase db) : base(db) { }

        public MileLio.SPE.ElementosFisicos.Conexion ObtenerConexion(string Handle)
        {
            var RepositorioConexion = new RepositorioConexion(DB);
            var etiqueta = ObtenerEtiquetaConexion(Handle);
            if (etiqueta != null)
            {
                // The label's IdPadre is the connection that owns it.
                return RepositorioConexion.EncontrarPorId(etiqueta.IdPadre);
            }
            return null;
        }

        public MileLio.SPE.ElementosFisicos.EtiquetaConexion ObtenerEtiquetaConexion(string Handle)
        {
            var RepositorioEtiquetaConexion = new RepositorioEtiquetaConexion(DB);
            var linea = ObtenerPorHandle(Handle);
            if(linea != null)
            {
                return RepositorioEtiquetaConexion.EncontrarPorId(linea.IdPadre);
            }
            return null;
        }

        public MileLio.SPE.ElementosFisicos.Sistema ObtenerGranPadre(string Handle)
        {
            var Repositorio = new RepositorioSistema(DB);
            var linea = ObtenerPorHandle(Handle);
            if (linea != null)
            {
                return Repositorio.EncontrarPorId(linea.IdGranPadre);
            }
            return null;
        }

        public Linea ObtenerPorHandle(string Handle)
        {
            // Matches the stored handle directly and returns null when none matches.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        /// <summary>
        /// Only the listed handles under the given system.
        /// </summary>
        public List<Linea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Runs one filtered Find over the collection. Each matching line appears once even if
            // its handle is listed twice, and a limit of int.MaxValue keeps every match.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre), 0, int.MaxValue).ToList();
        }
    }
}
