/*
 * Stores tanks in a LiteDB collection and finds a tank from the handle of its numbering text,
 * label, block or circle. ObtenerPorHandle asks each part repository in that order and resolves
 * the part's IdPadre through EncontrarPorId, moving to the next part whenever either step gives
 * null. The label and system lookups start from that result, and ObtenerLista runs it once per
 * handle. Part and system repositories are built per call over the same DB.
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
    public class RepositorioDeposito : RepositorioBase<Deposito>, IRepositorioDeposito
    {
        public RepositorioDeposito(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// Loads the tank with its block, volume curve, source data, patterns and the label with
        /// all its texts; anything not listed stays an unloaded reference.
        /// </summary>
        public override Deposito EncontrarPorId(ObjectId Id)
        {
            return Collection
                .Include(x => x.Circulo)
                .Include(x => x.Bloque)
                .Include(x => x.CurvaDeVolumen)
                .Include(x => x.Numeracion)
                .Include(x => x.CalidadDeLaFuente)
                .Include(x => x.TipoDeFuente)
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
                .FindOne(x => x.Id.Equals(Id));
        }


        /// <summary>
        /// Resolves the tank from the handle, then returns the label loaded with it.
        /// </summary>
        public MileLio.SPE.ElementosFisicos.EtiquetaConexion ObtenerEtiquetaConexion(string Handle)
        {
            // The handle may be of a block, circle, numbering text or label; the tank carries its
            // label.
            var deposito = ObtenerPorHandle(Handle);
            if (deposito != null){
               // Returns the label already loaded by EncontrarPorId, so no second query is made.
               return deposito.EtiquetaConexion;
            }
            return null;
        }

        public MileLio.SPE.ElementosFisicos.Sistema ObtenerGranPadre(string Handle)
        {
            var RepositorioSistema = new RepositorioSistema(DB);
            var deposito = ObtenerPorHandle(Handle);
            if (deposito != null) {
                // A tank's IdPadre is its system; the method returns null when the handle matches
                // nothing.
                return RepositorioSistema.EncontrarPorId(deposito.IdPadre);
            }
            return null;
        }

        public MileLio.SPE.ElementosFisicos.Deposito ObtenerPorHandle(string Handle)
        {
            var RepositorioTexto = new RepositorioTextoT(DB);
            var RepositorioBloque = new RepositorioBloque(DB);
            var RepositorioCirculo= new RepositorioCirculo(DB);
            var RepositorioEtiqueta = new RepositorioEtiquetaConexion(DB);
            // Each step can fail in two ways: no part has this handle, or the part's parent is not
            // a tank and EncontrarPorId returns null. Both cases fall through to the next part.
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
            // Blocks are checked here, a part type the connection repository does not try.
            var ObtenerBloque = RepositorioBloque.ObtenerPorHandle(Handle);
            if (ObtenerBloque != null) {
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
            // Null after all four parts fail, which ObtenerLista filters out.
            return null;
        }

        public Deposito ObtenerPorNombre(ObjectId IdPadre, string Nombre)
        {
            // FindOne yields the first tank matching both parent and name, or null.
            return Collection.FindOne(x => x.IdPadre.Equals(IdPadre) && x.Nombre.Equals(Nombre));
        }

        /// <summary>
        /// The element has no handle of its own: each handle is resolved through its drawn parts,
        /// and only the elements of the given system (their IdPadre) are kept, once each.
        /// </summary>
        public List<Deposito> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Example: the handles of a tank's block and of its circle both resolve to the same
            // tank Id and give one entry, while a handle of a tank in another system is dropped.
            // An empty list gives an empty result.
            return Handles.Select(ObtenerPorHandle).Where(x => x != null && x.IdPadre.Equals(IdGranPadre)).GroupBy(x => x.Id).Select(x => x.First()).ToList();
        }
    }
}
