using MileLio.AutoCAD;

namespace RalmeRio.Interfaces.AutoCAD
{
    /// <summary>
    /// Text styles: only the base operations.
    /// </summary>
    public interface IRepositorioEstiloTexto : IRepositorioBase<EstiloTexto>
    {
    }
}
