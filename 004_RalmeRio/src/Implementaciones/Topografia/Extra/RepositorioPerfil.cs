/*
 * Stores Perfil records. Lookup by id loads the documents referenced by Graduacion, Lineas, Marco
 * and Perfiles, including every member of each list, so one FindById returns the Perfil with all
 * its drawn parts.
 */
namespace RalmeRio.Implementaciones.Topografia.Extra
{
    using RalmeRio;
    using RalmeRio.Interfaces.Topografia.Extra;
    using MileLio.AutoCAD;
    using MileLio.Topografia.Extra;
    using MileLio.Topografia.Geometrias;
    using LiteDB;
    using System.Collections.Generic;

    public class RepositorioPerfil : RepositorioBase<Perfil>, IRepositorioPerfil
    {
        public RepositorioPerfil(ILiteDatabase db) : base(db)
        {
        }

        public override Perfil EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<List<Texto>>(x => x.Graduacion)
                .Include<List<Linea>>(x => x.Lineas)
                .Include<Poligono>(x => x.Marco)
                .Include<List<Polilinea>>(x => x.Perfiles)
                .FindById(id);
        }
    }
}
