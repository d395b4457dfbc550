using MileLio.SPE.DTO;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    /// <summary>
    /// Legends: only the base operations.
    /// </summary>
    public interface IRepositorioLeyenda : IRepositorioBase<Leyenda>
    {
    }
}
