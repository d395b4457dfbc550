/*
 * Stores connection nodes in a LiteDB collection and finds a connection from the handle of any of
 * its drawn parts. ObtenerPorHandle tries the numbering text, then the label, then the circle,
 * asks that part's repository for the record and loads the part's parent through EncontrarPorId,
 * which also pulls in the referenced documents. ObtenerEtiqueta, ObtenerGranPadre and ObtenerLista
 * all build on that lookup, so they see the same loaded graph. Helper repositories are created per
 * call on the shared DB.
 */
using RalmeRio.Implementaciones.AutoCAD;
using RalmeRio.Interfaces.SistemasPresurizados;
using MileLio;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.Complementos;
using MileLio.SPE.ElementosFisicos;
using LiteDB;
using System;
using System.Linq;

using MileLio.Topografia.Geometrias;
using System.Collections.Generic;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioConexion : RepositorioBase<Conexion>, IRepositorioConexion
    {
        public RepositorioConexion(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// Each Include loads a referenced document in place of its bare reference, so a property
        /// left out here comes back unloaded in every result of ObtenerPorHandle and the methods
        /// built on it. FindOne returns null when no connection has this Id.
        /// </summary>
        public override Conexion EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include(x => x.Circulo)
                .Include(x => x.Numeracion)
                .Include(x => x.Patron)
                .Include(x => x.PatronDeTiempo)
                .Include(x => x.Demandas)
                .Include(x => x.Demandas.Select(y => y.Patron))
                .Include(x => x.EtiquetaConexion)
                .Include(x => x.EtiquetaConexion.Altura)
                .Include(x => x.EtiquetaConexion.Circulo)
                .Include(x => x.EtiquetaConexion.CotaDeTerreno)
                .Include(x => x.EtiquetaConexion.CotaPiezometrica)
                .Include(x => x.EtiquetaConexion.CotaPiezometrica)
                .Include(x => x.EtiquetaConexion.Inferior)
                .Include(x => x.EtiquetaConexion.Media)
                .Include(x => x.EtiquetaConexion.NumeroDeNodo)
                .Include(x => x.EtiquetaConexion.Superior)
                .FindOne(x => x.Id.Equals(id));
        }

        public MileLio.SPE.ElementosFisicos.EtiquetaConexion ObtenerEtiqueta(string handle)
        {
            var conexion = ObtenerPorHandle(handle);
            if (conexion != null) {
                return conexion.EtiquetaConexion;
            }
            return null;
        }

        public MileLio.SPE.ElementosFisicos.Sistema ObtenerGranPadre(string handle)
        {
            var Repositorio = new RepositorioSistema(DB);
            var conexion = ObtenerPorHandle(handle);
            if (conexion != null) {
                // The connection's IdPadre is its system, which is also the value ObtenerLista
                // compares against.
                return Repositorio.EncontrarPorId(conexion.IdPadre);
            }
            return null;
        }

        public MileLio.SPE.ElementosFisicos.Conexion ObtenerPorHandle(string handle)
        {
            var RepositorioTexto = new RepositorioTextoT(DB);
            var RepositorioEtiqueta = new RepositorioEtiquetaConexion(DB);
            var RepositorioCirculo = new RepositorioCirculo(DB);
            var OtenerNumeracion = RepositorioTexto.ObtenerPorHandle(handle);
            if (OtenerNumeracion != null) {
                // A numbering text may belong to another element type, so a null here falls
                // through to the label lookup.
                var elemento = EncontrarPorId(OtenerNumeracion.IdPadre);
                if (elemento != null) {
                    return elemento;
                }
            }
            var ObtenerEtiqueta = RepositorioEtiqueta.ObtenerPorHandle(handle);
            // From here a match returns the parent lookup as it is, even when that is null, so a
            // label found under another element ends the search before the circle is tried.
            if (ObtenerEtiqueta != null)
                return EncontrarPorId(ObtenerEtiqueta.IdPadre);
            var ObtenerCirculo = RepositorioCirculo.ObtenerPorHandle(handle);
            if (ObtenerCirculo != null)
                return EncontrarPorId(ObtenerCirculo.IdPadre);
            return null;
        }

        public Conexion ObtenerPorNombre(ObjectId IdPadre, string Nombre)
        {
            // Both the parent and the name must match; FindOne gives the first such connection or
            // null.
            return Collection.FindOne(x => x.IdPadre.Equals(IdPadre) && x.Nombre.Equals(Nombre));
        }

        /// <summary>
        /// The element has no handle of its own: each handle is resolved through its drawn parts,
        /// and only the elements of the given system (their IdPadre) are kept, once each.
        /// </summary>
        public List<Conexion> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            return Handles.Select(ObtenerPorHandle).Where(x => x != null && x.IdPadre.Equals(IdGranPadre)).GroupBy(x => x.Id).Select(x => x.First()).ToList();
        }
    }
}
