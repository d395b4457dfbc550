using MileLio.AutoCAD;

namespace RalmeRio.Interfaces.AutoCAD
{
    /// <summary>
    /// Dimension styles: only the base operations.
    /// </summary>
    public interface IRepositorioEstiloDimension : IRepositorioBase<EstiloDimension>
    {
    }
}
