/*
 * Resolves Texto records, found by Handle, to the records above them: the Cadenamiento named by
 * the text's IdPadre, the FormularioEje named by that Cadenamiento's IdPadre, and the Eje named by
 * the text's IdGranPadre. Each upward lookup starts at ObtenerPorHandle, opens a new repository
 * for the parent type on the same DB, and returns null once a link is missing.
 */
namespace RalmeRio.Interfaces.Topografia.Textos
{
    using RalmeRio.Implementaciones.Topografia;
    using RalmeRio.Implementaciones.Topografia.Extra;
    using RalmeRio.Implementaciones.Topografia.Formularios;
    using MileLio.AutoCAD;
    using MileLio.BaseDatos;
    using MileLio.Topografia;
    using MileLio.Topografia.Extra;
    using MileLio.Topografia.Formularios;
    using LiteDB;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class RepositorioTextoCadenamiento : RepositorioBase<Texto>, IRepositorioTextoCadenamiento
    {
        public RepositorioTextoCadenamiento(ILiteDatabase db) : base(db)
        {
        }
        public Cadenamiento ObtenerCadenamiento(string Handle)
        {
            // A fresh RepositorioCadenamiento is built on this repository's DB on every call.
            var repo = new RepositorioCadenamiento(DB);
            var texto = ObtenerPorHandle(Handle);
            if (texto != null)
            {
                return repo.EncontrarPorId(((EntidadBase)texto).IdPadre);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Keeps the input order and skips handles with no text. A handle listed twice yields its
        /// Cadenamiento twice, and an empty list gives an empty result.
        /// </summary>
        public List<Cadenamiento> ObtenerCadenamientos(List<string> Handles)
        {
            var repo = new List<Cadenamiento>();
            foreach (var handle in Handles)
            {
                var cad = ObtenerCadenamiento(handle);
                if (cad != null)
                {
                    repo.Add(cad);
                }
            }
            return repo;
        }

        /// <summary>
        /// Two hops: the text's IdPadre gives the Cadenamiento, whose own IdPadre gives the
        /// FormularioEje. A missing text at either hop returns null.
        /// </summary>
        public FormularioEje ObtenerFormularioEje(string Handle)
        {
            var repo = new RepositorioFormularioEje(DB);
            var cad = ObtenerCadenamiento(Handle);
            if (cad != null)
            {
                return repo.EncontrarPorId(((EntidadBase)cad).IdPadre);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reaches the Eje in one lookup through IdGranPadre instead of walking up through the
        /// Cadenamiento.
        /// </summary>
        public Eje ObtenerGranPadre(string Handle)
        {
            var repo = new RepositorioEje(DB);
            var texto = ObtenerPorHandle(Handle);
            if (texto != null)
            {
                return repo.EncontrarPorId(texto.IdGranPadre);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Both conditions must hold. With Handles [A, B], a text A whose IdGranPadre differs from
        /// the argument is left out.
        /// </summary>
        public List<Texto> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            var query = Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
            return query;
        }

        /// <summary>
        /// FindOne gives the first text with this Handle, or null when there is none.
        /// </summary>
        public Texto ObtenerPorHandle(string Handle)
        {
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        /// <summary>
        /// Applies the same filter as ObtenerLista.
        /// </summary>
        public List<Texto> ObtenerTextos(List<string> Handles, ObjectId IdGranPadre)
        {
            var query = Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
            return query;
        }
    }
}
