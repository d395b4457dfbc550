using MileLio.Topografia;

namespace RalmeRio.Interfaces.Topografia
{
    /// <summary>
    /// Grids, found by id with their form and profile.
    /// </summary>
    public interface IRepositorioReticula : IRepositorioBase<Reticula>
    {
    }
}
