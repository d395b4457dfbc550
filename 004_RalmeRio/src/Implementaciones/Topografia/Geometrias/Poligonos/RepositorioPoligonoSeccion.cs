/*
 * Resolves a section polygon, given its drawing handle, to the records above it. Each level stores
 * its parent's id in IdPadre, and the methods climb from Poligono to Seccion, FormularioSecciones,
 * Seccionamientos and FormularioEje, one step per method, each calling the method for the step
 * below. ObtenerGranPadre skips the chain and goes from the polygon straight to its Eje through
 * IdGranPadre. Every step opens a fresh repository on the same database and returns null as soon
 * as a level is missing, so a null answer does not say which level was absent.
 */
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces;
using RalmeRio.Interfaces.Topografia.Geometrias.Poligonos;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.Topografia.Geometrias.Poligonos
{
    /// <summary>
    /// Repositorio del <see cref="PoligonoSeccion"/>
    /// </summary>
    public class RepositorioPoligonoSeccion : RepositorioBase<Poligono>, IRepositorioPoligonoSeccion
    {
        public RepositorioPoligonoSeccion(ILiteDatabase db) : base(db) { }
    

        /// <summary>
        /// Goes through ObtenerSeccionamientos, ObtenerFormularioSecciones, ObtenerSeccion and
        /// ObtenerPorHandle, so one call makes five lookups, starting with the polygon by handle.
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

        /// <summary>
        /// Reads IdGranPadre off the polygon instead of walking the four parent levels.
        /// </summary>
        public Eje ObtenerGranPadre(string Handle)
        {
            RepositorioEje repEje = new RepositorioEje(this.DB);
            Poligono poligono = ObtenerPorHandle(Handle);
            if (poligono != null)
            {
                return repEje.EncontrarPorId(poligono.IdGranPadre);
            }
            return null;
        }

        /// <summary>
        /// Returns each polygon whose handle is in Handles and whose grand parent matches, once per
        /// document even if a handle repeats in the list; an empty list yields no polygons.
        /// </summary>
        public List<Poligono> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        /// <summary>
        /// If several polygons share the handle, FindOne returns just one of them, and null when
        /// none matches.
        /// </summary>
        public Poligono ObtenerPorHandle(string Handle)
        {
            return this.Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        public Seccion ObtenerSeccion(string Handle)
        {
            RepositorioSeccion repSeccion = new RepositorioSeccion(this.DB);
            Poligono poligono = ObtenerPorHandle(Handle);
            if (poligono != null)
            {
                return repSeccion.EncontrarPorId(poligono.IdPadre);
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
