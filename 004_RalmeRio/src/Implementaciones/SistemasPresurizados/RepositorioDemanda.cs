/*
 * Stores Demanda records and overrides lookup by id, so the returned Demanda carries its
 * referenced Patron loaded through Include.
 */
namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    using RalmeRio;
    using RalmeRio.Interfaces.SistemasPresurizados;
    using MileLio.SPE.Complementos;
    using MileLio.SPE.ElementosFisicos;
    using LiteDB;

    public class RepositorioDemanda : RepositorioBase<Demanda>, IRepositorioDemanda
    {
        public RepositorioDemanda(ILiteDatabase db) : base(db)
        {
        }

        public override Demanda EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<Patron>(x => x.Patron)
                .FindOne(x => x.Id.Equals(id));
        }
    }
}
