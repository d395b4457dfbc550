/*
 * Loads longitudinal profile (PerfilLongitudinal) records from a LiteDB collection in three ways:
 * by id with references resolved, by the handle of a drawing entity tied to a profile, or as a
 * list of names. The handle search walks four entity repositories in a fixed order and stops at
 * the first non-null result.
 */
#region NAMESPACES

using RalmeRio.Implementaciones.Topografia.Geometrias;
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
    public class RepositorioPerfilLongitudinal : RepositorioBase<PerfilLongitudinal>, IRepositorioPerfilLongitudinal
    {
        public RepositorioPerfilLongitudinal(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Resolves the form, its layers and styles, and the profile drawing's graduation, lines,
        /// frame and profiles while reading. Anything not listed stays an id-only reference, and
        /// the result is null if the id is absent.
        /// </summary>
        public override PerfilLongitudinal EncontrarPorId(ObjectId id) =>
            Collection.Include(p => p.FormularioPerfil)
                      .Include(p => p.FormularioPerfil.Capas)
                      .Include(p => p.FormularioPerfil.Estilos)
                      .Include(p => p.FormularioPerfil.Perfil)
                      .Include(p => p.FormularioPerfil.Perfil.Graduacion)
                      .Include(p => p.FormularioPerfil.Perfil.Lineas)
                      .Include(p => p.FormularioPerfil.Perfil.Marco)
                      .Include(p => p.FormularioPerfil.Perfil.Perfiles)
                      .FindById(id);

        /// <summary>
        /// Tries the text, line, polygon and polyline repositories in that order, each new over the
        /// same DB. Returns the first non-null profile, or null when none resolves the handle.
        /// </summary>
        public PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle)
        {
            var @object = new RepositorioTextoPerfil(DB).ObtenerPerfilLongitudinal(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioLineaPerfil(DB).ObtenerPerfilLongitudinal(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioPoligonoPerfilEje(DB).ObtenerPerfilLongitudinal(Handle);

            if (@object is not null)
            {
                return @object;
            }

            @object = new RepositorioPolilineaPerfilEje(DB).ObtenerPerfilLongitudinal(Handle);

            if (@object is not null)
            {
                return @object;
            }

            return null;
        }

        /// <summary>
        /// Loads all documents without includes and projects their names in scan order, keeping
        /// duplicates and nulls.
        /// </summary>
        public List<string> ObtenerPerfilesLogitudinalesNombres() =>
            Collection.FindAll().Select(x => x.Nombre).ToList();
    }
}
