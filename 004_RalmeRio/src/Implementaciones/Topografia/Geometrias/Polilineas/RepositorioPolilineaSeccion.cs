/*
 * Resolves a section polyline, found by its drawing handle, to the records above it, using the
 * same parent chain as the section polygons. Each record keeps its parent's id in IdPadre, so
 * Polilinea leads to Seccion, then FormularioSecciones, Seccionamientos and finally FormularioEje.
 * Each method takes one step and gets the level beneath it by calling the next method down, so the
 * polyline is read again on every call. ObtenerGranPadre instead goes from the polyline to its Eje
 * in one step via IdGranPadre. A missing level anywhere makes the whole result null.
 */
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces;
using RalmeRio.Interfaces.Topografia.Geometrias.Polilineas;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.Topografia.Geometrias.Polilineas
{
    /// <summary>
    /// Repositorio de la <see cref="SeccionTerreno"/>
    /// </summary>
    public class RepositorioPolilineaSeccion : RepositorioBase<Polilinea>, IRepositorioPolilineaSeccion
    {
        public RepositorioPolilineaSeccion(ILiteDatabase db) : base(db) { }
    
        /// <summary>
        /// Five lookups in total: the polyline, its Seccion, FormularioSecciones, Seccionamientos
        /// and the FormularioEje, whose lookup also loads its six references.
        /// </summary>
        public FormularioEje ObtenerFormularioEje(string Handle)
        {
            RepositorioFormularioEje repFormEje = new RepositorioFormularioEje(this.DB);
            Seccionamientos seccionamientos = ObtenerSeccionamientos(Handle);
            if (seccionamientos != null)
            {
                return repFormEje.EncontrarPorId(seccionamientos.IdPadre);
            }
            return null;
        }

        public FormularioSecciones ObtenerFormularioSecciones(string Handle)
        {
            RepositorioFormularioSecciones repFormSeccionamientos = new RepositorioFormularioSecciones(this.DB);
            Seccion seccion = ObtenerSeccion(Handle);
            if (seccion != null)
            {
                return repFormSeccionamientos.EncontrarPorId(seccion.IdPadre);
            }
            return null;
        }

        public Eje ObtenerGranPadre(string Handle)
        {
            RepositorioEje repEje = new RepositorioEje(this.DB);
            Polilinea polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                return repEje.EncontrarPorId(polilinea.IdGranPadre);
            }
            return null;
        }

        public List<Polilinea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // The filter needs both conditions, so a handle that exists under another Eje is left
            // out of the list.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        public Polilinea ObtenerPorHandle(string Handle)
        {
            return this.Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        /// <summary>
        /// First step of the chain; returns null when no polyline has the handle, and the callers
        /// above pass that null on.
        /// </summary>
        public Seccion ObtenerSeccion(string Handle)
        {
            RepositorioSeccion repSeccion = new RepositorioSeccion(this.DB);
            Polilinea polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                return repSeccion.EncontrarPorId(polilinea.IdPadre);
            }
            return null;
        }

        public Seccionamientos ObtenerSeccionamientos(string Handle)
        {
            RepositorioSeccionamientos repSeccionamientos = new RepositorioSeccionamientos(this.DB);
            FormularioSecciones formularioSecciones = ObtenerFormularioSecciones(Handle);
            if (formularioSecciones != null)
            {
                return repSeccionamientos.EncontrarPorId(formularioSecciones.IdPadre);
            }
            return null;
        }
    }
}
