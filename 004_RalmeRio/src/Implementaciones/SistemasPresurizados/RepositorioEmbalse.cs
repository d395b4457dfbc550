/*
 * Stores reservoirs in a LiteDB collection and maps any drawn part of a reservoir back to it.
 * ObtenerPorHandle tries the numbering text, label, block and circle repositories in that order,
 * loads the part's parent through EncontrarPorId and falls through on any null. The label, system
 * and list lookups are thin layers over that search, and each call builds its helper repositories
 * on the shared DB.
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

using MileLio.Topografia.Geometrias;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioEmbalse : RepositorioBase<Embalse>, IRepositorioEmbalse
    {
        public RepositorioEmbalse(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// The includes differ from the tank's: a height pattern takes the place of the volume
        /// curve and source data. A reservoir read here has its label texts loaded, so
        /// ObtenerEtiquetaConexion needs no further query.
        /// </summary>
        public override Embalse EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include(x => x.Circulo)
                .Include(x => x.Bloque)
                .Include(x => x.Numeracion)
                .Include(x => x.PatronDeAltura)
                .Include(x => x.PatronDeTiempo)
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
        public MileLio.SPE.ElementosFisicos.EtiquetaConexion ObtenerEtiquetaConexion(string handle)
        {
            var embalse = ObtenerPorHandle(handle);
            if (embalse != null) {
                return embalse.EtiquetaConexion;
            }
            return null;
        }

        public MileLio.SPE.ElementosFisicos.Sistema ObtenerGranPadre(string handle)
        {
            var RepositorioSistema = new RepositorioSistema(DB);
            var embalse = ObtenerPorHandle(handle);
            if (embalse != null) {
                // Returns null both when the handle is unknown and when no system has the
                // reservoir's IdPadre.
                return RepositorioSistema.EncontrarPorId(embalse.IdPadre);
            }
            return null;
        }

        public MileLio.SPE.ElementosFisicos.Embalse ObtenerPorHandle(string Handle)
        {
            var RepositorioTexto = new RepositorioTextoT(DB);
            var RepositorioBloque = new RepositorioBloque(DB);
            var RepositorioEtiqueta= new RepositorioEtiquetaConexion(DB);
            var RepositorioCirculo= new RepositorioCirculo(DB);
            // A text match whose parent is not a reservoir yields null from EncontrarPorId, and
            // the search goes on to the label.
            var OtenerNumeracion = RepositorioTexto.ObtenerPorHandle(Handle);
            if (OtenerNumeracion != null) {
                var elemento = EncontrarPorId(OtenerNumeracion.IdPadre);
                if (elemento != null) {
                    return elemento;
                }
            }
            var ObtenerEtiqueta = RepositorioEtiqueta.ObtenerPorHandle(Handle);
            if (ObtenerEtiqueta != null)
            {
                var elemento = EncontrarPorId(ObtenerEtiqueta.IdPadre);
                if (elemento != null)
                {
                    return elemento;
                }
            }
            // For a circle handle, the text, label and block lookups all run and miss before this
            // point, so a circle takes the most lookups to resolve.
            var ObtenerBloque = RepositorioBloque.ObtenerPorHandle(Handle);
            if (ObtenerBloque != null){
                var elemento = EncontrarPorId(ObtenerBloque.IdPadre);
                if (elemento != null)
                {
                    return elemento;
                }
            }
            var ObtenerCirculo = RepositorioCirculo.ObtenerPorHandle(Handle);
            if (ObtenerCirculo != null) {
                var elemento = EncontrarPorId(ObtenerCirculo.IdPadre);
                if (elemento != null){
                    return elemento;
                }
            }
            // Null here is the only not-found signal, and the callers in this class test for it.
            return null;
        }

        public Embalse ObtenerPorNombre(ObjectId IdPadre, string Nombre)
        {
            // Names are looked up only within one parent, so the same name under another system is
            // not returned.
            return Collection.FindOne(x => x.IdPadre.Equals(IdPadre) && x.Nombre.Equals(Nombre));
        }

        /// <summary>
        /// The element has no handle of its own: each handle is resolved through its drawn parts,
        /// and only the elements of the given system (their IdPadre) are kept, once each.
        /// </summary>
        public List<Embalse> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Each handle runs the full part search, so a list of n handles costs n searches
            // before filtering. Duplicates by Id collapse to the first one in handle order.
            return Handles.Select(ObtenerPorHandle).Where(x => x != null && x.IdPadre.Equals(IdGranPadre)).GroupBy(x => x.Id).Select(x => x.First()).ToList();
        }
    }
}
