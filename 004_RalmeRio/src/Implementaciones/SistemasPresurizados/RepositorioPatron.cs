/*
 * Provides LiteDB persistence for Patron documents, adding nothing to the shared base repository
 * behaviour.
 */
using RalmeRio.Interfaces.SistemasPresurizados;
using MileLio.SPE.Complementos;
using LiteDB;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioPatron : RepositorioBase<Patron>, IRepositorioPatron
    {
        public RepositorioPatron(ILiteDatabase db) : base(db)
        {
        }
    }
}
