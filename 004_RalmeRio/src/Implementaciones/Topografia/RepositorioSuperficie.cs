/*
 * Reads surface documents from LiteDB, the largest nested graph of the three repositories.
 * EncontrarPorId pulls in the geographic form, its points, polylines and polygons, and each
 * triangulation down to the labels on thin and thick contour curves. ObtenerSuperficie maps a
 * handle back to its owning surface by asking six element repositories one after another and
 * returning the first surface found. The helper repositories share this repository's database.
 * ObtenerSuperficiesNombres lists the name of every stored surface.
 */
using RalmeRio.Implementaciones.Topografia.Geometrias;
using RalmeRio.Implementaciones.Topografia.Geometrias.Polilineas;
using RalmeRio.Interfaces.Topografia;
using RalmeRio.Interfaces.Topografia.Geometrias.Poligonos;
using MileLio.Topografia;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.Topografia
{
    public class RepositorioSuperficie : RepositorioBase<Superficie>, IRepositorioSuperficie
    {
        public RepositorioSuperficie(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// The path list keeps each parent ahead of the deeper paths through it:
        /// FormularioTriangulacion before its members, CurvasDeNivel before FormularioCurvas, and
        /// FormularioCurvas before the curve lists whose labels come last. A new nested path should
        /// follow the same order.
        /// </summary>
        public override Superficie EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include(p => p.FormularioGeografico)
                .Include(p => p.FormularioGeografico.Capas)
                .Include(p => p.FormularioGeografico.Estilos)
                .Include(p => p.FormularioGeografico.Puntos)
                .Include(p => p.FormularioGeografico.Puntos.Select(x => x.Etiquetas))
                .Include(p => p.FormularioGeografico.Polilineas)
                .Include(p => p.FormularioGeografico.Poligonos)
                .Include(p => p.FormularioGeografico.Triangulaciones)
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.Capas))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.Estilos))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.Puntos))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.Puntos.Select(y => y.Etiquetas)))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.Contornos))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.CurvasDeNivel))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.Triangulos))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.Capas))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.Estilos))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.CurvasDelgadas))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.CurvasGruesas))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.CurvasGruesas.Select(y => y.Etiquetas)))
                .Include(p => p.FormularioGeografico.Triangulaciones.Select(x => x.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas.CurvasDelgadas.Select(y => y.Etiquetas)))
                .FindById(id);
        }

        /// <summary>
        /// Queries points, surface polylines, surface polygons, curves, triangles and finally
        /// triangulation polygons. The first non-null surface wins, so a handle known to several
        /// repositories resolves to the earliest in this order.
        /// </summary>
        public Superficie ObtenerSuperficie(string Handle)
        {
            Superficie superficie;

            var repositorioPunto = new RepositorioPunto(DB);
            var repositorioPolilinea = new RepositorioPolilineaSuperficie(DB);
            var repositorioPoligono = new RepositorioPoligonoSuperficie(DB);
            // Built here with the others but queried last, after the triangle repository.
            var repositorioPoligonot = new RepositorioPoligonoTriangulacion(DB);
            var repositorioCurva = new RepositorioCurva(DB);
            var repositorioTriangulo = new RepositorioTriangulo(DB);

            // Every call below uses ObtenerGranPadre, so each repository climbs from the element
            // to the surface above it rather than returning the element itself.
            superficie = repositorioPunto.ObtenerGranPadre(Handle);
            if (superficie != null)
                return superficie;

            superficie = repositorioPolilinea.ObtenerGranPadre(Handle);
            if (superficie != null)
                return superficie;

            superficie = repositorioPoligono.ObtenerGranPadre(Handle);
            if (superficie != null)
                return superficie;

            superficie = repositorioCurva.ObtenerGranPadre(Handle);
            if (superficie != null)
                return superficie;

            superficie = repositorioTriangulo.ObtenerGranPadre(Handle);
            if (superficie != null)
                return superficie;

            superficie = repositorioPoligonot.ObtenerGranPadre(Handle);
            if (superficie != null)
                return superficie;

            // All six lookups came back null, so the handle belongs to no stored surface.
            return null;
        }

        /// <summary>
        /// Loads every surface document and keeps only its name, duplicates included; an empty
        /// collection yields an empty list.
        /// </summary>
        public List<string> ObtenerSuperficiesNombres()
            => Collection.FindAll().Select(x => x.Nombre).ToList();
    }
}
