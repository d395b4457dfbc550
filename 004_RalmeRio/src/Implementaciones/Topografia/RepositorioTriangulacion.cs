/*
 * Stores triangulations and finds them from other records. EncontrarPorId loads one triangulation
 * together with its form and everything that hangs from it. ObtenerIdGranPadre finds the surface
 * whose geographic form references the triangulation. ObtenerSuperficie and ObtenerTriangulacion
 * take a drawing handle and ask the triangle, triangulation polygon and curve repositories in that
 * order, returning the first non-null answer. ObtenerTriangulaciones lists the names of all stored
 * triangulations.
 */
using RalmeRio.Interfaces.Topografia;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.Topografia
{
    /// <summary>
    /// Comandos para la entidad Triangulacion
    /// </summary>
    internal class RepositorioTriangulacion : RepositorioBase<Triangulacion>, IRepositorioTriangulacion
    {
        /// <inheritdoc />
        public RepositorioTriangulacion(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        ///     Obtener la triangulacion incluso sus propiedadess anidadas
        /// </summary>
        /// <param name="id">El identificador de la triangulacion</param>
        /// <returns>La triangulacion</returns>
        public override Triangulacion EncontrarPorId(ObjectId id)
        {
            // LiteDB fills a referenced document only when its path is named in Include; otherwise
            // only the reference is kept, so every nested reference to be filled must be listed
            // here. Parent paths appear before their children, such as FormularioTriangulacion
            // before FormularioTriangulacion.Capas. The Select(...) paths reach the Etiquetas of
            // every point and of every thin and thick curve. FindById returns null when no
            // triangulation has the id.
            return Collection
                //FormularioTriangulacionn
                .Include(p => p.FormularioTriangulacion)
                .Include(p => p.FormularioTriangulacion.Capas)
                .Include(p => p.FormularioTriangulacion.Estilos)
                //Puntos
                .Include(p => p.FormularioTriangulacion.Puntos)
                .Include(p => p.FormularioTriangulacion.Puntos.Select(x => x.Etiquetas))
                //Curvas
                .Include(p => p.FormularioTriangulacion.CurvasDeNivel)
                .Include(p => p.FormularioTriangulacion.Triangulos)
                .Include(p => p.FormularioTriangulacion.Contornos)
                .Include(p => p.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas)
                .Include(p => p.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.Capas)
                .Include(p => p.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.Estilos)
                .Include(p => p.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.CurvasDelgadas)
                .Include(p => p.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.CurvasGruesas)
                .Include(p => p.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.CurvasGruesas.Select(y => y.Etiquetas))
                .Include(p => p.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.CurvasDelgadas.Select(y => y.Etiquetas))
                //Retorno
                .FindById(id);
        }

        /// <see cref="IRepositorioTriangulacion.ObtenerIdGranPadre(Triangulacion)"/>
        public ObjectId ObtenerIdGranPadre(Triangulacion Triangulacion)
        {
            // Queries the surface collection instead of this one, because the link is kept on the
            // surface's FormularioGeografico.
            RepositorioSuperficie Rsuperficie = new RepositorioSuperficie(DB);
            // Matches the triangulation's id among the references of the surface's geographic form,
            // which is included first so that the filter reads it; if no surface
            // holds this triangulation, FindOne returns null and reading Id throws.
            return Rsuperficie.Collection.Include(x => x.FormularioGeografico).FindOne(x => x.FormularioGeografico.Triangulaciones.Select(y => y.Id).Contains(Triangulacion.Id)).Id;
        }

        /// <see cref="IRepositorioTriangulacion.ObtenerSuperficie(string)"/>
        public Superficie ObtenerSuperficie(string Handle)
        {
            Superficie PruebaAux;
            // Order matters: a triangle handle is tried first, then a triangulation polygon, then
            // a curve, and the first surface found is returned.
            Implementaciones.Topografia.Geometrias.RepositorioTriangulo Rtriangulo = new Implementaciones.Topografia.Geometrias.RepositorioTriangulo(DB);
            Interfaces.Topografia.Geometrias.Poligonos.RepositorioPoligonoTriangulacion RpolygTri = new Interfaces.Topografia.Geometrias.Poligonos.RepositorioPoligonoTriangulacion(DB);
            Implementaciones.Topografia.Geometrias.RepositorioCurva Rcurva = new Implementaciones.Topografia.Geometrias.RepositorioCurva(DB);

            // If both the triangle and the polygon repositories return null for a handle,
            // RepositorioCurva.ObtenerGranPadre answers, and it can itself fall back to curve
            // label texts.
            PruebaAux = Rtriangulo.ObtenerGranPadre(Handle);
            if (PruebaAux != null)
                return PruebaAux;
            else
            {
                PruebaAux = RpolygTri.ObtenerGranPadre(Handle);
                if (PruebaAux != null)
                    return PruebaAux;
                else
                {
                    // A null from all three repositories gives null.
                    PruebaAux = Rcurva.ObtenerGranPadre(Handle);
                    if (PruebaAux != null)
                        return PruebaAux;
                    else
                        return null;
                }
            }
        }

        /// <see cref="IRepositorioTriangulacion.ObtenerTriangulacion(string)"/>
        public Triangulacion ObtenerTriangulacion(string Handle)
        {
            Triangulacion PruebaAux;
            Implementaciones.Topografia.Geometrias.RepositorioTriangulo Rtriangulo = new Implementaciones.Topografia.Geometrias.RepositorioTriangulo(DB);
            Interfaces.Topografia.Geometrias.Poligonos.RepositorioPoligonoTriangulacion RpolygTri = new Interfaces.Topografia.Geometrias.Poligonos.RepositorioPoligonoTriangulacion(DB);
            Implementaciones.Topografia.Geometrias.RepositorioCurva Rcurva = new Implementaciones.Topografia.Geometrias.RepositorioCurva(DB);

            // Uses the same order as ObtenerSuperficie. For a curve handle, the curve repository
            // climbs curve, curve form, contours, triangulation form and triangulation to reach
            // its answer.
            PruebaAux = Rtriangulo.ObtenerTriangulacion(Handle);
            if (PruebaAux != null)
                return PruebaAux;
            else
            {
                PruebaAux = RpolygTri.ObtenerTriangulacion(Handle);
                if (PruebaAux != null)
                    return PruebaAux;
                else
                {
                    PruebaAux = Rcurva.ObtenerTriangulacion(Handle);
                    if (PruebaAux != null)
                        return PruebaAux;
                    else
                        return null;
                }
            }
        }

        /// <see cref="IRepositorioTriangulacion.ObtenerTriangulaciones"/>
        public List<string> ObtenerTriangulaciones()
        {
            // FindAll reads every triangulation document only to keep its Nombre; an empty
            // collection gives an empty list, and repeated names stay repeated.
            return Collection.FindAll().Select(x => x.Nombre).ToList();
        }
    }
}
