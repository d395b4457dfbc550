/*
 * LiteDB repository for Capa records that adds nothing to the inherited base operations.
 */
using RalmeRio.Interfaces.AutoCAD;
using MileLio.AutoCAD;
using LiteDB;


namespace RalmeRio.Implementaciones.AutoCAD
{
    public class RepositorioCapa : RepositorioBase<Capa>, IRepositorioCapa
    {
        public RepositorioCapa(ILiteDatabase db) : base(db)
        {
        }
    }
}
