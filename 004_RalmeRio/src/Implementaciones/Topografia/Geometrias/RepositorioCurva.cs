/*
 * Resolves, from a drawing handle of a Curva, the records above it in the contour hierarchy. Each
 * method climbs one IdPadre step by calling the level below: Curva to FormularioCurvas, then
 * CurvasNivel, FormularioTriangulacion, Triangulacion and finally FormularioGeografico. Curves are
 * read with their Etiquetas included. When a handle is not in this collection, ObtenerPorHandle
 * and ObtenerGranPadre fall back to RepositorioTextoCurvasNivel, so a curve label handle can also
 * be resolved. A null at any step ends the climb and is returned up the chain.
 */
using System.Collections.Generic;
using System.Linq;
using RalmeRio.Interfaces.Topografia;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Textos;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Geometrias;
using LiteDB;
using RalmeRio.Interfaces.Topografia.Geometrias;

namespace RalmeRio.Implementaciones.Topografia.Geometrias
{
    /// <summary>
    ///     Comandos para la clase Entidad de la base de datos Curva
    /// </summary>
    public class RepositorioCurva : RepositorioBase<Curva>, IRepositorioCurva
    {
        /// <inheritdoc />
        public RepositorioCurva(ILiteDatabase db) : base(db)
        {
        }

        #region Colecciones
        /// <see cref="IRepositorioCurva.ObtenerCurvas(List{string})"/>
        public List<Curva> ObtenerCurvas(List<string> Handles)
        {
            // Include loads the referenced Etiquetas documents with each curve instead of leaving
            // only their references; curves whose handle is not in the list are left out.
            return Collection.Include(x=>x.Etiquetas).Find(x => Handles.Contains(x.Handle)).ToList();
        }
        #endregion
        #region PorHandle
        /// <see cref="IRepositorioCurva.ObtenerCurvasNivel(string)"/>
        public CurvasNivel ObtenerCurvasNivel(string Handle)
        {
            RepositorioCurvasNivel Rcurvas = new RepositorioCurvasNivel(DB);
            MileLio.Topografia.Formularios.FormularioCurvas Formularioc = ObtenerFormularioCurvas(Handle);

            if (Formularioc != null)
                return Rcurvas.EncontrarPorId(Formularioc.IdPadre);

            return null;
        }
        /// <see cref="IRepositorioCurva.ObtenerFormularioCurvas(string)"/>
        public MileLio.Topografia.Formularios.FormularioCurvas ObtenerFormularioCurvas(string Handle)
        {
            RepositorioFormularioCurvas Rformulario = new RepositorioFormularioCurvas(DB);
            Curva OCurva = ObtenerPorHandle(Handle);

            if (OCurva != null)
                return Rformulario.EncontrarPorId(OCurva.IdPadre);

            return null;
        }
        /// <see cref="IRepositorioCurva.ObtenerFormularioGeografico(string)"/>
        public MileLio.Topografia.Formularios.FormularioGeografico ObtenerFormularioGeografico(string Handle)
        {
            RepositorioFormularioGeografico Rformulario = new RepositorioFormularioGeografico(DB);
            // Runs the whole chain from the handle on every call. The curve is loaded once, then
            // five more repositories are queried in turn: curve form, contours, triangulation
            // form, triangulation, and finally the geographic form.
            Triangulacion ODibujo = ObtenerTriangulacion(Handle);

            if (ODibujo != null)
                return Rformulario.EncontrarPorId(ODibujo.IdPadre);

            return null;
        }
        /// <see cref="IRepositorioCurva.ObtenerFormularioTriangulacion(string)"/>
        public MileLio.Topografia.Formularios.FormularioTriangulacion ObtenerFormularioTriangulacion(string Handle)
        {
            RepositorioFormularioTriangulacion Rformulario = new RepositorioFormularioTriangulacion(DB);
            CurvasNivel OCurvasNivel = ObtenerCurvasNivel(Handle);

            if (OCurvasNivel != null)
                return Rformulario.EncontrarPorId(OCurvasNivel.IdPadre);

            return null;
        }
        /// <see cref="IRepositorioCurva.ObtenerGranPadre(string)"/>
        public Superficie ObtenerGranPadre(string Handle)
        {
            RepositorioSuperficie Rseccionamiento = new RepositorioSuperficie(DB);
            RepositorioTextoCurvasNivel Rseccion = new RepositorioTextoCurvasNivel(DB);
            // The surface comes from the curve's IdGranPadre. ObtenerPorHandle may have returned a
            // curve found through the text repository, and in that case that curve's IdGranPadre
            // is used.
            Curva OCurva = ObtenerPorHandle(Handle);
            if(OCurva != null)
            return Rseccionamiento.EncontrarPorId(OCurva.IdGranPadre);

            // Reached only when neither this collection nor the text fallback in ObtenerPorHandle
            // gave a curve. The text repository's own ObtenerGranPadre is then asked with the same
            // handle, and its result is returned, null included.
            return Rseccion.ObtenerGranPadre(Handle);
        }
        /// <see cref="IRepositorioCurva.ObtenerLista(List{string}, ObjectId)"/>
        public List<Curva> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Filters on handle list and grand-parent id like ObtenerLista in the other geometry
            // repositories; unlike ObtenerCurvas, Etiquetas are not included.
            return Collection.Find(x=> Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }
        /// <see cref="IRepositorioCurva.ObtenerPorHandle(string)"/>
        public Curva ObtenerPorHandle(string Handle)
        {
            RepositorioTextoCurvasNivel Rtexto = new RepositorioTextoCurvasNivel(DB);
            // Tries this collection first, with Etiquetas loaded.
            Curva OCurva = Collection.Include(x => x.Etiquetas).FindOne(x => x.Handle.Equals(Handle));

            if (OCurva != null)
            {
                return OCurva;
            }

            // Fallback when no curve has this handle: RepositorioTextoCurvasNivel.ObtenerCurva is
            // asked with the handle, so a null returned here comes from that call.
            return Rtexto.ObtenerCurva(Handle);
        }
        /// <see cref="IRepositorioCurva.ObtenerTriangulacion(string)"/>
        public Triangulacion ObtenerTriangulacion(string Handle)
        {
            RepositorioTriangulacion RDibujo = new RepositorioTriangulacion(DB);
            MileLio.Topografia.Formularios.FormularioTriangulacion FormularioT = ObtenerFormularioTriangulacion(Handle);

            if (FormularioT != null)
                return RDibujo.EncontrarPorId(FormularioT.IdPadre);

            return null;
        }
        #endregion
    }
}
