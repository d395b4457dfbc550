/*
 * Loads axis (Eje) records from a LiteDB collection in three ways: by id with its whole graph of
 * referenced documents resolved, by the handle of a drawing entity tied to an axis, or as a plain
 * list of names. The handle search creates a fixed series of per-entity repositories over the same
 * database. Each one is asked to resolve the handle to an Eje, and the first non-null answer is
 * returned.
 */
#region NAMESPACES

using RalmeRio.Implementaciones.Topografia.Geometrias;
using RalmeRio.Implementaciones.Topografia.Geometrias.Poligonos;
using RalmeRio.Interfaces.Topografia.Geometrias.Lineas;
using RalmeRio.Interfaces.Topografia.Geometrias.Poligonos;
using RalmeRio.Interfaces.Topografia.Textos;
using RalmeRio.Interfaces.Topografia;
using MileLio.Topografia;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace RalmeRio.Implementaciones.Topografia
{
    /// <summary>
    /// Gets its typed Collection and the shared DB from RepositorioBase, and adds the handle lookup
    /// and the name listing on top of them.
    /// </summary>
    public class RepositorioEje : RepositorioBase<Eje>, IRepositorioEje
    {
        public RepositorioEje(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Overrides the base lookup so that LiteDB replaces each listed reference with the
        /// referenced document while reading, instead of leaving only its id. Paths through
        /// collections go through Select, so every element's references are expanded too, down to
        /// each section's drain, installations and covering. A reference left off this list arrives
        /// holding only its id, so any new nested reference needs its own Include line. Returns
        /// null when no document has the id.
        /// </summary>
        public override Eje EncontrarPorId(ObjectId id) =>
            Collection.Include(p => p.FormularioEje)
                      .Include(p => p.FormularioEje.Capas)
                      .Include(p => p.FormularioEje.Estilos)
                      .Include(p => p.FormularioEje.EjePrincipal)
                      .Include(p => p.FormularioEje.Cadenamientos)
                      .Include(p => p.FormularioEje.Cadenamientos.Select(x => x.Etiqueta))
                      .Include(p => p.FormularioEje.Cadenamientos.Select(x => x.Linea))
                      .Include(p => p.FormularioEje.Perfiles)
                      .Include(p => p.FormularioEje.Perfiles.Select(x => x.FormularioPerfil))
                      .Include(p => p.FormularioEje.Perfiles.Select(x => x.FormularioPerfil.Capas))
                      .Include(p => p.FormularioEje.Perfiles.Select(x => x.FormularioPerfil.Estilos))
                      .Include(p => p.FormularioEje.Perfiles.Select(x => x.FormularioPerfil.Perfil))
                      .Include(p => p.FormularioEje.Perfiles.Select(x => x.FormularioPerfil.Perfil.Graduacion))
                      .Include(p => p.FormularioEje.Perfiles.Select(x => x.FormularioPerfil.Perfil.Lineas))
                      .Include(p => p.FormularioEje.Perfiles.Select(x => x.FormularioPerfil.Perfil.Marco))
                      .Include(p => p.FormularioEje.Perfiles.Select(x => x.FormularioPerfil.Perfil.Perfiles))
                      .Include(p => p.FormularioEje.Seccionamientos)
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Capas))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Estilos))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.Dren)))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.Eje)))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.Graduacion)))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.HilerasAisladoras)))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.Instalaciones)))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.Lineas)))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.Marco)))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.Perfiles)))
                      .Include(p => p.FormularioEje.Seccionamientos.Select(x => x.FormularioSecciones.Secciones.Select(y => y.Recubierta)))
                      .FindById(id);

        /// <summary>
        /// Probes the repositories in order: the axis polyline, then chainage text and lines, then
        /// profile text, lines, polygons and polylines, then section lines, circles and polygons.
        /// Each probe is a new repository over the same DB and returns null on a miss. The first
        /// match wins, so the order decides which owner is returned if a handle were found in more
        /// than one collection.
        /// </summary>
        public Eje ObtenerEje(string Handle)
        {
            // The var type is fixed by this first call, and every later probe must return
            // something assignable to it.
            var @object = new RepositorioPolilineaEje(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioTextoCadenamiento(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioLineaCadenamiento(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioTextoPerfil(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioTextoPerfil(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioLineaPerfil(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioPoligonoPerfilEje(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioPolilineaPerfilEje(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioLineaSeccion(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioCirculoT(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioPoligonoSeccion(DB).ObtenerGranPadre(Handle);

            if (@object is not null)
            {
                return @object;
            }

            // Reached only when every probe returned null, meaning no known entity collection
            // resolves the handle.
            return null;
        }

        /// <summary>
        /// Reads every Eje document without any Include, since only Nombre is used. Names keep the
        /// collection's scan order, with duplicates and nulls kept, and an empty collection gives
        /// an empty list.
        /// </summary>
        public List<string> ObtenerEjesNombres() =>
            Collection.FindAll().Select(x => x.Nombre).ToList();
    }
}
