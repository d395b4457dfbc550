/*
 * Reads cross-section set documents from LiteDB. It either loads one set by id with its nested
 * references resolved, or finds the set that owns a given handle by asking five geometry
 * repositories in a fixed order. It can also list the names of every stored set. All the helper
 * repositories are built over the same database as this one.
 */
using RalmeRio.Implementaciones.Topografia.Textos;
using RalmeRio.Interfaces.Topografia;
using RalmeRio.Interfaces.Topografia.Geometrias.Lineas;
using RalmeRio.Implementaciones.Topografia.Geometrias;
using RalmeRio.Implementaciones.Topografia.Geometrias.Poligonos;
using RalmeRio.Implementaciones.Topografia.Geometrias.Polilineas;
using MileLio.AutoCAD;
using MileLio.Topografia;
using System.Collections.Generic;
using System.Linq;
using LiteDB;

namespace RalmeRio.Implementaciones.Topografia
{
    public class RepositorioSeccionamientos : RepositorioBase<Seccionamientos>, IRepositorioSeccionamientos
    {
        public RepositorioSeccionamientos(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// Each section's sub-objects are reached through Select on the Secciones collection, so
        /// LiteDB resolves that reference for every element of the list rather than for one object.
        /// </summary>
        public override Seccionamientos EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include(p => p.FormularioSecciones)
                .Include(p => p.FormularioSecciones.Capas)
                .Include(p => p.FormularioSecciones.Estilos)
                .Include(p => p.FormularioSecciones.Secciones)
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.Dren))
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.Eje))
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.Graduacion))
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.HilerasAisladoras))
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.Instalaciones))
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.Lineas))
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.Marco))
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.Perfiles))
                .Include(p => p.FormularioSecciones.Secciones.Select(x => x.Recubierta))
                .FindById(id);
        }

        /// <summary>
        /// Returns the first non-null result from the text, line, circle, polyline and polygon
        /// repositories, in that order. A handle matched by more than one of them resolves to the
        /// earliest one, and up to five lookups run before giving up.
        /// </summary>
        public Seccionamientos ObtenerSeccionamientos(string Handle)
        {
            Seccionamientos seccionamientos;
            var repositorioTexto = new RepositorioTextoSeccion(DB);
            var repositorioLinea = new RepositorioLineaSeccion(DB);
            var repositorioCirculo = new RepositorioCirculoT(DB);
            var repositorioPoilinea = new RepositorioPolilineaSeccion(DB);
            var repositorioPoligono = new RepositorioPoligonoSeccion(DB);

            // Checking stops at the first hit, so the later repositories are queried only when
            // every earlier one found nothing.
            seccionamientos = repositorioTexto.ObtenerSeccionamientos(Handle);
            if (seccionamientos != null)
                return seccionamientos;

            seccionamientos = repositorioLinea.ObtenerSeccionamientos(Handle);
            if (seccionamientos != null)
                return seccionamientos;

            seccionamientos = repositorioCirculo.ObtenerSeccionamientos(Handle);
            if (seccionamientos != null)
                return seccionamientos;

            seccionamientos = repositorioPoilinea.ObtenerSeccionamientos(Handle);
            if (seccionamientos != null)
                return seccionamientos;

            seccionamientos = repositorioPoligono.ObtenerSeccionamientos(Handle);
            if (seccionamientos != null)
                return seccionamientos;

            // No repository recognised the handle, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Scans every stored set and keeps its name, including duplicates, in the order the
        /// collection returns them; an empty collection gives an empty list.
        /// </summary>
        public List<string> ObtenerSeccionamientosNombres()
            => Collection.FindAll().Select(x => x.Nombre).ToList();
    }
}
