using MileLio.AutoCAD;

namespace RalmeRio.Interfaces.AutoCAD
{
    /// <summary>
    /// Layers: only the base operations.
    /// </summary>
    public interface IRepositorioCapa : IRepositorioBase<Capa>
    {
    }
}
