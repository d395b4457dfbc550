/*
 * Gives Curva records LiteDB storage through the shared base repository and adds no queries of its
 * own.
 */
namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    using RalmeRio;
    using RalmeRio.Interfaces.SistemasPresurizados;
    using MileLio.SPE.Complementos;
    using LiteDB;

    public class RepositorioCurva : RepositorioBase<Curva>, IRepositorioCurva
    {
        public RepositorioCurva(ILiteDatabase db) : base(db)
        {
        }
    }
}
