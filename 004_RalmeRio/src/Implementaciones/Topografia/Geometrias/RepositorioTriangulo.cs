/*
 * Resolves a triangle of a triangulation, given its drawing handle, to the records above it.
 * Parents are linked by IdPadre, from Triangulo to FormularioTriangulacion, Triangulacion and
 * FormularioGeografico, and each method adds one step to the one below it. When the handle belongs
 * to no triangle, the form lookup defers to RepositorioPoligonoTriangulacion and the grand parent
 * lookup to RepositorioPoligonoSuperficie. IdGranPadre takes a triangle straight to its
 * Superficie.
 */
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces;
using RalmeRio.Interfaces.Topografia.Geometrias;
using RalmeRio.Interfaces.Topografia.Geometrias.Poligonos;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.Topografia.Geometrias
{
    /// <summary>
    /// Repositorio del triangulo que forma la triangulacion
    /// </summary>
    public class RepositorioTriangulo : RepositorioBase<Triangulo>, IRepositorioTriangulo
    {
        public RepositorioTriangulo(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// Lookups run through the triangle or the polygon fallback, its FormularioTriangulacion,
        /// the Triangulacion, then this form; a null at any step ends the chain with null.
        /// </summary>
        public FormularioGeografico ObtenerFormularioGeografico(string Handle)
        {
            RepositorioFormularioGeografico repFormularioGeografico = new RepositorioFormularioGeografico(this.DB);
            Triangulacion triangulacion = ObtenerTriangulacion(Handle);
            if (triangulacion != null)
            {
                return repFormularioGeografico.EncontrarPorId(triangulacion.IdPadre);
            }
            return null;
        }

        /// <summary>
        /// Which of the two repositories answers depends on whether the handle names a triangle;
        /// the fallback's result, null included, is returned unchanged.
        /// </summary>
        public FormularioTriangulacion ObtenerFormularioTriangulacion(string Handle)
        {
            RepositorioFormularioTriangulacion repFormularioTriangulacion = new RepositorioFormularioTriangulacion(this.DB);
            RepositorioPoligonoTriangulacion repPoligonoTriangulacion = new RepositorioPoligonoTriangulacion(this.DB);
            Triangulo triangulo = ObtenerPorHandle(Handle);
            if (triangulo != null)
            {
                return repFormularioTriangulacion.EncontrarPorId(triangulo.IdPadre);
            }
            return repPoligonoTriangulacion.ObtenerFormularioTriangulacion(Handle);
        }

        /// <summary>
        /// The fallback here is RepositorioPoligonoSuperficie, a different repository from the one
        /// ObtenerFormularioTriangulacion falls back on.
        /// </summary>
        public Superficie ObtenerGranPadre(string Handle)
        {
            RepositorioSuperficie rep = new RepositorioSuperficie(this.DB);
            RepositorioPoligonoSuperficie repPoligono = new RepositorioPoligonoSuperficie(this.DB);
            Triangulo triangulo = ObtenerPorHandle(Handle);
            if (triangulo != null)
            {
                return rep.EncontrarPorId(triangulo.IdGranPadre);
            }
            return repPoligono.ObtenerGranPadre(Handle);
        }

        public List<Triangulo> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre), 0, int.MaxValue).ToList();
        }

        public Triangulo ObtenerPorHandle(string Handle)
        {
            return this.Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        public Triangulacion ObtenerTriangulacion(string Handle)
        {
            RepositorioTriangulacion repTriangulacion = new RepositorioTriangulacion(this.DB);
            FormularioTriangulacion formularioTriangulacion = ObtenerFormularioTriangulacion(Handle);
            if (formularioTriangulacion != null)
            {
                return repTriangulacion.EncontrarPorId(formularioTriangulacion.IdPadre);
            }
            return null;
        }

        /// <summary>
        /// Matches by handle only, across every triangulation; skip 0 and limit int.MaxValue ask
        /// for all matches.
        /// </summary>
        public List<Triangulo> ObtenerTriangulos(List<string> Handles)
        {
            return Collection.Find(x => Handles.Contains(x.Handle), 0, int.MaxValue).ToList();
        }
    }
}
