/*
 * Gives Leyenda records LiteDB storage through the shared base repository, with no extra queries.
 */
namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    using RalmeRio;
    using RalmeRio.Interfaces.SistemasPresurizados;
    using MileLio.SPE.DTO;
    using LiteDB;

    public class RepositorioLeyenda : RepositorioBase<Leyenda>, IRepositorioLeyenda
    {
        public RepositorioLeyenda(ILiteDatabase db) : base(db)
        {
        }
    }
}
